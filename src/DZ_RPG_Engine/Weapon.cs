/*
 * RPG weapon whose type picks its carry slots in the constructor: the first slot is the in-hand
 * one and the second, where given, a stowed one. Attack applies the fixed power through the
 * target's SetDamage.
 */
using UnityEngine;

namespace DZ_RPG_Engine
{
    public class Weapon : RPGGameObject
    {
        private WeaponType _weaponType;
        private float _power = 1;

        public Weapon(WeaponType weaponType, float power)
        {
            _power = power;
            _weaponType = weaponType;
            // For example, a oneHand weapon gets inRightHand and onLeftBelt; any type not listed
            // gets only inBothHands.
            switch (_weaponType)
            {
                case WeaponType.oneHand:
                    _carringTypes = new CarringType[] { CarringType.inRightHand, CarringType.onLeftBelt };
                    break;
                case WeaponType.sheld:
                    _carringTypes = new CarringType[] { CarringType.inLeftHand, CarringType.onSpineLeftToRight };
                    break;
                case WeaponType.twoHand:
                    _carringTypes = new CarringType[] { CarringType.inBothHands, CarringType.onSpineRightToLeft };
                    break;
                case WeaponType.bow:
                    _carringTypes = new CarringType[] { CarringType.inBothHands, CarringType.onSpineLeftToRight };
                    break;
                case WeaponType.crossbow:
                    _carringTypes = new CarringType[] { CarringType.inBothHands, CarringType.onSpineLeftToRight };
                    break;
                default:
                    _carringTypes = new CarringType[] { CarringType.inBothHands };
                    break;
            }
        }

        public WeaponType Weapon_Type
        {
            get { return _weaponType; }
        }

        public void Attack(RPGGameObject rpgGameObject)
        {
            // The effect depends on the target: a HumanCharacter loses the full power in health,
            // while a plain RPGGameObject ignores it.
            rpgGameObject.SetDamage(this, _power);
        }

        public void Block()
        {

        }
    }
}
