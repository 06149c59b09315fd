/*
 * Static registry, shared by all adapters, that maps scene Transforms to their RPG engine objects.
 * Adapters add entries in Start and remove them in OnDestroy; lookups give null or false for
 * unregistered transforms.
 */
using System.Collections.Generic;

using UnityEngine;

using DZ_RPG_Engine;

namespace AdapterRPGtoTPC
{
    public class RPGGOTransformsManager
    {
        private static Dictionary<Transform, RPGGameObject> _registeredRpgGOs = new Dictionary<Transform, RPGGameObject>();

        public static void Add(Transform transform, RPGGameObject rpgGameObject)
        {
            // Dictionary.Add throws if the transform is already present, so each transform can be
            // added once until it is removed.
            _registeredRpgGOs.Add(transform, rpgGameObject);
        }

        public static void Remove(Transform transform)
        {
            _registeredRpgGOs.Remove(transform);
        }

        public static RPGGameObject GetRPGGO(Transform transform)
        {
            RPGGameObject findedGO;
            if (_registeredRpgGOs.TryGetValue(transform, out findedGO))
                return findedGO;
            return null;
        }

        public static bool TryGetRPGGO(Transform transform, out RPGGameObject rpgGameObject)
        {
            if (_registeredRpgGOs.TryGetValue(transform, out rpgGameObject))
                return true;
            return false;
        }
    }
}
