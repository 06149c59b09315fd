/*
 * Holds a melee weapon's combat parameters on top of the takeable-object behaviour. The values are
 * passed once to the constructor and exposed read-only; the constructor always replaces the field
 * initialisers with its arguments.
 */
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        /// <summary>
        /// As a TakebleObject, it can be held through TakeInteractionBuilder components under its
        /// transform.
        /// </summary>
        public class MeleeWeapon : TakebleObject
        {
            float _attackDistance = 1.5f;
            float _attackPower = 1f;
            float _attackDuration = 1f;
            float _damageDelay = 0.3f;
            float _blockAngle = 30f;
            float _blockPower = 1f;

            public MeleeWeapon(float attackDistance, float attackPower, float attackDuration, float damageDelay, float blockAngle, float blockPower, Transform takebleObjectTransform) : base(takebleObjectTransform)
            {
                _attackDistance = attackDistance;
                _attackPower = attackPower;
                _attackDuration = attackDuration;
                _damageDelay = damageDelay;
                _blockAngle = blockAngle;
                _blockPower = blockPower;
            }
            public float AttackDistance
            {
                get
                {
                    return _attackDistance;
                }
            }

            public float AttackPower { get => _attackPower; }
            public float AttackDuration { get => _attackDuration; }
            public float DamageDelay { get => _damageDelay; }
            public float BlockAngle { get => _blockAngle; }
            public float BlockPower { get => _blockPower; }

        }
    }
}
