/*
 * While the feet are off the ground, at priority 5, it adds the position-dependent global gravity
 * to the rigidbody each fixed step as an acceleration, so mass does not change the fall.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityGlobalGravityFalling : TPCAbstractAbility
    {
        public TPCAbilityGlobalGravityFalling(DataTPC data) : base(data) { }
        public override int Codition()
        {
            if(_tpcData.isFootsOnGround == false)
            {
                return 5;
            }
            return 0;
        }

        protected override void FixedUpdate(float deltaTime)
        {
            Vector3 gravity = GlobalGravity.GetGravity(_tpcData.TransformTPC.position);
            _tpcData.RigidbodyTPC.AddForce(gravity, ForceMode.Acceleration);
        }
    }
}
