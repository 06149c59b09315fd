/*
 * Runs while forward input is positive, at priority 1, and each fixed step checks for a ledge one
 * unit up with the shared DetectCorner. On a hit it sets climbingHumanUp, zeroes velocity and
 * stores an anchor 0.8 below the corner and 0.5 back from the wall, in the hit body's local space.
 * That animation type is the condition of the walking climb ability.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityHumanCornerClimbingDetectFromWalking : TPCAbstractAbility
    {
        public TPCAbilityHumanCornerClimbingDetectFromWalking(DataTPC data) : base(data) { }

        public override int Codition()
        {
            if (_tpcData.MoveAxis.ForwardAxis > 0)
            {
                return 1;
            }

            return 0;
        }

        protected override void FixedUpdate(float deltaTime)
        {
            Vector3 cornerPoint;
            Vector3 characterForward;
            Transform otherBody = null;
            if (TPCAbilityHumanCornerClimbingDetectFromFalling.DetectCorner(_tpcData.TransformTPC, 1.0f, out cornerPoint, out characterForward, out otherBody) == true)
            {
                _tpcData.CurrentAnimationType = TPC_Animator.AnimationType.climbingHumanUp;
                _tpcData.ConnectedToOtherBody = otherBody;
                _tpcData.LocalConnectedPosition = otherBody.InverseTransformPoint(cornerPoint + GlobalGravity.GetGravity(_tpcData.TransformTPC.position).normalized * 0.8f - characterForward * 0.5f);
                _tpcData.LocalConnectedForward = otherBody.InverseTransformVector(characterForward);
                _tpcData.LocalConnectedUp = otherBody.InverseTransformVector(-GlobalGravity.GetGravity(_tpcData.TransformTPC.position).normalized);
                _tpcData.RigidbodyTPC.velocity = Vector3.zero;
            }
        }

    }
}
