/*
 * Runs one melee swing as an interaction between a Human and its MeleeWeapon. On start it copies
 * the weapon's damage delay and attack duration. Each Update counts both down and ends the
 * interaction once the duration runs out. When the delay reaches zero, it deals the weapon's power
 * once to every damageable collider within attack distance and in front of the attacker.
 */
using UnityEngine;

namespace TPC_Controller.PelveDor
{
    public class AttackInteraction : Interaction
    {
        private MeleeWeapon _meleeWeapon;

		private TPCActionAttack.AttackTypes _attackType;
		public TPCActionAttack.AttackTypes AttackType{get{return _attackType;}}

        private float _timeDamageDelay;
		private float _timeAttackDuration;
		private bool _damageReciveComplited;
		public bool DamageReciveComplited{get{return _damageReciveComplited;}}

        public AttackInteraction(Human masterObject, MeleeWeapon submessiveObject, TPCActionAttack.AttackTypes attackType) : base(masterObject, submessiveObject)
        {
			_attackType = attackType;
            _meleeWeapon = submessiveObject;
		}

		protected override void VirtualStart(){
			_damageReciveComplited = false;
            _timeDamageDelay = _meleeWeapon.DamageDelay;
            _timeAttackDuration = _meleeWeapon.AttackDuration;
		}

		public override void Update(float deltaTime){

			base.Update (deltaTime);

            // Duration is checked first, so if it runs out before the delay no damage is dealt: a
            // delay of 0.5 with a duration of 0.3 never hits.
            _timeAttackDuration -= deltaTime;
            if (_timeAttackDuration < 0)
            {
                Break();
                return;
            }
		

			// The positive check makes the hit happen once, because after the delay reaches zero
			// or below this block is skipped; a weapon delay of zero or less never hits.
			if(_timeDamageDelay > 0){
				_timeDamageDelay -= deltaTime;

				if (_timeDamageDelay <= 0) {
					_damageReciveComplited = true;

            
                    // The sphere is centred one unit above the attacker's origin, with radius
                    // AttackDistance.
                    Collider[] colliders =  Physics.OverlapSphere(MasterObject.ObjTransform.position + Vector3.up, _meleeWeapon.AttackDistance);
                
                    foreach (Collider c in colliders)
                    {
                        IDamagebleItem damageble = c.GetComponent<IDamagebleItem>();

                        // Excludes the attacker and its own weapon.
                        if (damageble != null && c.transform != MasterObject.ObjTransform && c.transform != SubmessiveObject.ObjTransform)
                        {
                            // Hits only targets whose direction in the attacker's local space lies
                            // under 30 degrees from its forward axis, which makes a 60-degree
                            // cone.
                            if (Vector3.Angle (MasterObject.ObjTransform.InverseTransformPoint(c.transform.position).normalized, Vector3.forward) < 30)
                            {
                                // The direction passed on is target minus attacker position and is
                                // not normalized.
                                damageble.Damage(MasterObject, _meleeWeapon.AttackPower, c.transform.position - MasterObject.ObjTransform.position);
                            }
                        }
                    }
				}
			}

            
			
		}
        
    }
}
