/*
 * Records which RPG objects a human carries and in which slot, and keeps each item's CarredBy
 * pointing at the carrier while it is held. TryCarryObject adds a record and sets CarredBy, and
 * Breake removes a record and clears CarredBy. GetPosibleCarrings reads the current records to
 * list the slots an object could still take. CarredObject is the record that pairs an object with
 * its slot.
 */
using System.Collections.Generic;

using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// Records what a human carries and in which slot. It also sets each item's CarredBy.
    /// </summary>
    public class CarredByHumanObjects
    {
        private RPGGameObject _human;
        private List<CarredObject> _allCarringObjects = new List<CarredObject>();

        public CarredByHumanObjects(RPGGameObject human)
        {
            _human = human;
        }

        public List<CarredObject> AllCarringObjects
        {
            get { return _allCarringObjects; }
        }

        // this IGameObject trying to carry setted IGameObject
        public bool TryCarryObject(CarringType carringType, RPGGameObject rpgGameObject)
        {
            // No slot check is made here. GetPosibleCarrings is the only place that tests for
            // conflicts.
            _allCarringObjects.Add(new CarredObject(carringType, rpgGameObject));
            rpgGameObject.CarredBy = _human;
            
            return true;
        }

        public bool Breake(RPGGameObject rpgGameObject)
        {
            CarredObject findedCarredObj = null;
            // Objects are matched by reference. Only the first matching record is removed, so an
            // object carried twice keeps its second record.
            foreach (CarredObject carredObj in _allCarringObjects)
                if (rpgGameObject == carredObj.CarredRPGGameObject)
                {
                    findedCarredObj = carredObj;
                    break;
                }
            // An object that is not carried gives false, and its CarredBy is left untouched.
            if (findedCarredObj == null)
                return false;

            _allCarringObjects.Remove(findedCarredObj);
            findedCarredObj.CarredRPGGameObject.CarredBy = null;

            return true;
        }

        public CarringType[] GetPosibleCarrings(RPGGameObject rpgGameObject)
        {
            List<CarringType> posibleCarrings = new List<CarringType>();
            // Each of the object's own carry types is kept unless a current record blocks it. For
            // example, an item held inRightHand blocks inRightHand and inBothHands but leaves
            // inLeftHand open.
            foreach (CarringType carType in rpgGameObject.CarringTypes)
            {
                bool isEnable = true;
                foreach (CarredObject existingCarring in _allCarringObjects)
                {
                    // A slot already in use blocks the same slot, so the inner search stops at
                    // once.
                    if (carType == existingCarring.UsedClosingType)
                    {
                        isEnable = false;
                        break;
                    }

                    // Both hands conflicts with either single hand, and each single hand conflicts
                    // with both hands.
                    switch (carType)
                    {
                        case CarringType.inBothHands:
                            if (existingCarring.UsedClosingType == CarringType.inRightHand ||
                                existingCarring.UsedClosingType == CarringType.inLeftHand)
                                isEnable = false;
                            break;
                        case CarringType.inRightHand:
                            if (existingCarring.UsedClosingType == CarringType.inBothHands)
                                isEnable = false;
                            break;
                        case CarringType.inLeftHand:
                            if (existingCarring.UsedClosingType == CarringType.inBothHands)
                                isEnable = false;
                            break;
                    }
                }
                if (isEnable)
                    posibleCarrings.Add(carType);
            }

            // An object with no carry types, or with all of them blocked, gives an empty array.
            return posibleCarrings.ToArray();
        }
    }

    public class CarredObject
    {
        private RPGGameObject _closedObject;
        /// <summary>
        /// The constructor always overwrites this default.
        /// </summary>
        private CarringType _closingType = CarringType.inRightHand;

        public CarredObject(CarringType carringType, RPGGameObject rpgGameObject)
        {
            _closingType = carringType;
            _closedObject = rpgGameObject;
        }

        /// <summary>
        /// The setter can change a record's slot after it is carried, and GetPosibleCarrings then
        /// reads the new slot.
        /// </summary>
        public CarringType UsedClosingType
        {
            get { return _closingType; }
            set { _closingType = value; }
        }

        public RPGGameObject CarredRPGGameObject
        {
            get { return _closedObject; }
        }
    }
}
