/*
 * Base for every object the RPG engine tracks. It records who carries it and which carry slots it
 * offers. It also holds a container model in which objects nest, and mass adds up through every
 * contained level. Subclasses override SetDamage and Update; here damage is ignored and Update
 * does nothing.
 */
using System.Collections.Generic;

using UnityEngine;

namespace DZ_RPG_Engine
{
    public class RPGGameObject
    {
        // value of C+F
        private RPGGameObject _carredBy;

        private int _uniqID;

        /// <summary>
        /// Protected so subclasses such as Weapon can fill in their carry slots; empty by default.
        /// </summary>
        protected CarringType[] _carringTypes = new CarringType[0];
        private CarringType[] _avalibleCarringTypes = new CarringType[0];

        // objects in container(carried in objekt only by this objekt is container)
        private float _size = 1;
        private float _mass = 3;

        private float _sizeConditionForContainer = 0;
        private float _massConditionForContainer = 0;

        private List<RPGGameObject> _allContainedObjects = new List<RPGGameObject>();

        private RPGGameObject _inOtherContainer;

        public RPGGameObject()
        {

        }

        public CarringType[] CarringTypes
        {
            get { return _carringTypes; }
        }

        public CarringType[] AvalibleCarringTypes
        {
            get { return _avalibleCarringTypes; }
        }

        public RPGGameObject CarredBy { get { return _carredBy; } set { _carredBy = value; } }

        public float Size
        {
            get
            {
                return _size;
            }
        }

        public float Mass
        {
            get
            {
                // Recursive: an object of mass 3 holding one of mass 3, which holds another of
                // mass 3, reports 9.
                float totalMass = _mass;
                foreach (RPGGameObject rpgGo in _allContainedObjects)
                {
                    totalMass += rpgGo.Mass;
                }
                return totalMass;
            }
        }

        public RPGGameObject InOtherContainer
        {
            get { return _inOtherContainer; }
            set { _inOtherContainer = value; }
        }
        

        /// <summary>
        /// Fails if this container is itself inside another or the item is already contained. It
        /// also fails if the remaining capacity (mass limit minus current Mass) is below the item's
        /// mass, or the item exceeds the size limit. With both limits at their default of 0 and the
        /// default mass of 3, 0 - 3 &lt; 3 rejects the put.
        /// </summary>
        public bool TryPutObject(RPGGameObject rpgGameObject)
        {
            // if this obj carried in another container or setted objekt in other container of may not hold
            if (InOtherContainer != null || rpgGameObject.InOtherContainer != null ||
                _massConditionForContainer - Mass < rpgGameObject.Mass || _sizeConditionForContainer < rpgGameObject.Size)
                return false;
            else
            {
                // The list and the item's back-reference are set together, so an item is in at
                // most one container.
                _allContainedObjects.Add(rpgGameObject);
                rpgGameObject.InOtherContainer = this;

                return true;
            }
        }

        /// <summary>
        /// Base objects take no damage and report 0 applied.
        /// </summary>
        public virtual float SetDamage(RPGGameObject source, float damage)
        {
            return 0; // no damage
        }


        public virtual void Update(float deltaTime)
        {

        }
    }
}
