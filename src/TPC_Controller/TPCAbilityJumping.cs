/*
 * Active while grounded, at priority 2, and offers a jump-input action. Input picks the jump
 * animation and schedules the push 0.3 s later. The push fires from FixedUpdate once that time
 * passes, or at once from Exit if the ability is left earlier, so a scheduled jump is not dropped
 * when it exits.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityJumping : TPCAbstractAbility
    {
        private const float _jumpingDelay = 0.3f;
        /// <summary>
        /// -1 means no jump is pending; a positive value is the time at which to push.
        /// </summary>
        private float _jumpTime = -1;

        public TPCAbilityJumping(DataTPC data) : base(data){}

        public override int Codition()
        {
            if (_tpcData.isFootsOnGround)
                return 2;
            else
                return 0;
        }

        protected override void Start()
        {
            _jumpTime = -1;
            AddTPCAction(new TPCActionOnStartUniversal(OnInput, TPCActionTypes.inputJump));
        }
        protected override void Exit()
        {
            if (_jumpTime > 0)
            {
                Jump();
            }
        }

        protected override void FixedUpdate(float deltaTime)
        {
            if (_jumpTime > 0 && Time.time>_jumpTime)
            {
                Jump();
            }
        }

        private void OnInput()
        {
            _jumpTime = Time.time + _jumpingDelay;
            // Forward input under 0.4 uses the idle jump animation, otherwise the running one.
            if(_tpcData.MoveAxis.ForwardAxis<0.4f)
            {
                _tpcData.CurrentAnimationType = TPC_Animator.AnimationType.jumpIdle;
            } else
            {
                _tpcData.CurrentAnimationType = TPC_Animator.AnimationType.jumpRunLU;
                
            }
        }
        private void Jump()
        {
            _jumpTime = -1;
            _tpcData.isFootsOnGround = false;
            Vector3 jumpVector = Vector3.up;
            // Above 0.4 the jump goes diagonally forward. The local vector (0,1,1) times 5 gives a
            // velocity change of about 7.07 before any transform scale.
            if (_tpcData.MoveAxis.ForwardAxis > 0.4f)
            {
                jumpVector = new Vector3(0, 1, 1);
            }

            _tpcData.RigidbodyTPC.AddForce(_tpcData.TransformTPC.TransformVector(jumpVector) * 5, ForceMode.VelocityChange);

        }
    }
}
