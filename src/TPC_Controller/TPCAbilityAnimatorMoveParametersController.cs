/*
 * Zeroes the four movement axes when it starts and again when it exits, so no old input carries
 * over. It is active at priority 3 while the character is grounded with no auto-move target, and
 * on start it publishes a move-input action built on the shared data.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityAnimatorMoveParametersController : TPCAbstractAbility
    {
        /// <summary>
        /// Hashes are static and shared by all instances; 0 is treated as not yet computed, so each
        /// string is hashed on first construction only.
        /// </summary>
        private static int _hashForward = 0;
        private static int _hashTurn = 0; 
        private static int _hashStrafe = 0;
        private static int _hashVertical = 0;


        public TPCAbilityAnimatorMoveParametersController(DataTPC data) : base(data) {
            if (_hashForward == 0) _hashForward = Animator.StringToHash("Forward");
            if (_hashTurn == 0) _hashTurn = Animator.StringToHash("Turn");
            if (_hashStrafe == 0) _hashStrafe = Animator.StringToHash("Strafe");
            if (_hashVertical == 0) _hashVertical = Animator.StringToHash("Vertical");
        }

        public override int Codition()
        {
            if (_tpcData.isFootsOnGround && (_tpcData.autoMoveTarget==null))
                return 3;
            return 0;
        }
        protected override void Start()
        {
            _tpcData.MoveAxis.ForwardAxis = 0.0f;
            _tpcData.MoveAxis.StrafeAxis = 0.0f;
            _tpcData.MoveAxis.TurnAxis = 0.0f;
            _tpcData.MoveAxis.VerticalAxis = 0.0f;


            AddTPCAction(new TPCActionMoveInput(_tpcData));
        }

        protected override void Exit()
        {
            _tpcData.MoveAxis.ForwardAxis = 0.0f;
            _tpcData.MoveAxis.StrafeAxis = 0.0f;
            _tpcData.MoveAxis.TurnAxis = 0.0f;
            _tpcData.MoveAxis.VerticalAxis = 0.0f;
        }
    }
}
