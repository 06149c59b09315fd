/*
 * Gives a scene object an RPG Weapon, built in Start from the inspector type and power and
 * registered under this transform; OnDestroy removes it, and other adapters find it through the
 * registry.
 */
using UnityEngine;

using DZ_RPG_Engine;

namespace AdapterRPGtoTPC
{
    public class WeaponAdapter : MonoBehaviour
    {
        Weapon _weaponRPGObject;
        [SerializeField]
        private WeaponType _weaponType;
        [SerializeField]
        private float power = 1f;

        // Use this for initialization
        void Start()
        {
            _weaponRPGObject = new Weapon(_weaponType, power);
            RPGGOTransformsManager.Add(this.transform, _weaponRPGObject);
        }

        private void OnDestroy()
        {
            RPGGOTransformsManager.Remove(this.transform);
        }
    }
}
