/*
 * Steers the character toward the shared auto-move target while grounded, at priority 30, by
 * writing the forward, strafe and turn axes each fixed step. The move ends through the target's
 * OnComplite callback, with false when BreakTime passes and true when the character has arrived,
 * faces the target direction and has nearly stopped. Either way it clears the target, which drops
 * this ability's condition to zero.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityAutoMoving : TPCAbstractAbility
    {
        public TPCAbilityAutoMoving(DataTPC data) : base(data) {}

        public override int Codition()
        {
            if (_tpcData.isFootsOnGround && (_tpcData.autoMoveTarget != null))
                return 30;
            return 0;
        }

        protected override void FixedUpdate(float deltaTime)
        {
            // The time-out is checked before arrival, so a late arrival still reports false.
            if (Time.time>_tpcData.autoMoveTarget.BreakTime)
            {
                if(_tpcData.autoMoveTarget.OnComplite!=null) _tpcData.autoMoveTarget.OnComplite(false);
                _tpcData.autoMoveTarget = null;
                return;
            }
            Vector3 toTarget = _tpcData.TransformTPC.InverseTransformPoint(_tpcData.autoMoveTarget.EndPoint);
            Vector3 targetForward = _tpcData.TransformTPC.InverseTransformVector(_tpcData.autoMoveTarget.EndForward);

            // Arrival means within 0.5 units (0.25 is the squared distance), a target forward
            // whose local z exceeds 0.8, and a speed under 1 (squared speed under 1).
            if(toTarget.sqrMagnitude<0.25f && targetForward.z>0.8f)
            {
                if(_tpcData.RigidbodyTPC.velocity.sqrMagnitude<1.0f)
                {
                    if (_tpcData.autoMoveTarget.OnComplite != null) _tpcData.autoMoveTarget.OnComplite(true);
                    _tpcData.autoMoveTarget = null;
                    return;
                }
            }
            float slowRatio = 1.0f;
            // Example: Speed 2 gives a slow-down radius of 1.2 units, inside which both axes are
            // halved.
            if(toTarget.magnitude < 0.6f * (_tpcData.autoMoveTarget.Speed))
            {
                slowRatio = 0.5f;
            }

            _tpcData.MoveAxis.ForwardAxis = toTarget.normalized.z * (_tpcData.autoMoveTarget.Speed) * slowRatio;
            _tpcData.MoveAxis.StrafeAxis = toTarget.normalized.x * (_tpcData.autoMoveTarget.Speed) * slowRatio;
            // While the target direction is ahead, the turn follows its sideways component. When
            // it points behind, the character turns fully toward its side.
            if (targetForward.z > 0)
                _tpcData.MoveAxis.TurnAxis = targetForward.x;
            else if(targetForward.x > 0)
                _tpcData.MoveAxis.TurnAxis = 1.0f;
            else
                _tpcData.MoveAxis.TurnAxis = -1.0f;

        }
    }
}
