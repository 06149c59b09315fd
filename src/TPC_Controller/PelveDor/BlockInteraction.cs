/*
 * Holds a block with a MeleeWeapon for one second and then ends itself; while active it can reduce
 * damage from hits that come from the front.
 */
using UnityEngine;

namespace TPC_Controller.PelveDor
{
    public class BlockInteraction : Interaction
    {
        private MeleeWeapon _meleeWeapon;
        private float _blockDuration;

        public BlockInteraction(Human masterObject, MeleeWeapon submessiveObject) : base(masterObject, submessiveObject)
        {
            _meleeWeapon = submessiveObject;
        }

        protected override void VirtualStart(){
            _blockDuration = 1;
        }

        public override void Update(float deltaTime){
            base.Update (deltaTime);

            _blockDuration -= deltaTime;
            if (_blockDuration < 0)
            {
                Break();
                return;
            }
        }

        public float RecalculateDamag(float value, Vector3 vector){

            // A hit travelling toward the defender's face lines up with its backward axis; outside
            // BlockAngle the damage passes unchanged. Otherwise the result floors at zero: 5
            // damage with power 3 gives 2, and with power 8 gives 0.
            if (Vector3.Angle (vector, -MasterObject.ObjTransform.forward) > _meleeWeapon.BlockAngle)
                return value;

            value -= _meleeWeapon.BlockPower;
            return Mathf.Max (value, 0);
        }
    }
}
