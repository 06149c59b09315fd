/*
 * Climbs the character up over a ledge it hangs from, at priority 15 while the animation type is
 * one of the two from-stay climbing types. Start snaps position and facing onto the connected
 * body's stored anchor and switches to the up-from-stay animation. A single timer drives two
 * phases. Animator root motion moves the character for the first 1.0 s, then FixedUpdate slides it
 * toward an end point until 1.5 s. After that ConnectedToOtherBody is cleared, releasing it.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityClimbingOnCornerFromHang : TPCAbstractAbility
    {
        private Vector3 _uppingEndPosition = Vector3.zero;
        private float _upingTime = 1.5f;
        private float _upingTimeByAnimatorMove = 1.0f;
        /// <summary>
        /// PositiveInfinity marks idle: both phase checks return early until StartUpOnCorner resets
        /// it to 0.
        /// </summary>
        private float _currentTimer = float.PositiveInfinity;


        public TPCAbilityClimbingOnCornerFromHang(DataTPC data) : base(data) { }


        public override int Codition() {
            if (
                _tpcData.CurrentAnimationType == TPC_Animator.AnimationType.climbingHumanStay ||
                _tpcData.CurrentAnimationType == TPC_Animator.AnimationType.climbingHumanUpFromStay
                )
                return 15;
            else
                return 0;
        }

        protected override void Start()
        {
            _tpcData.TransformTPC.position = _tpcData.ConnectedToOtherBody.TransformPoint(_tpcData.LocalConnectedPosition);
            // End point: the anchor raised 2 units against gravity and moved 1 unit along the
            // character's forward as it is before the LookAt below.
            _uppingEndPosition = _tpcData.ConnectedToOtherBody.TransformPoint(_tpcData.LocalConnectedPosition) - GlobalGravity.GetGravity(_tpcData.TransformTPC.position).normalized * 2.0f + _tpcData.TransformTPC.forward;
            _tpcData.TransformTPC.LookAt(_tpcData.TransformTPC.position + _tpcData.ConnectedToOtherBody.TransformVector(_tpcData.LocalConnectedForward), _tpcData.ConnectedToOtherBody.TransformVector(_tpcData.LocalConnectedUp));
            _tpcData.RigidbodyTPC.velocity = Vector3.zero;
            _currentTimer = float.PositiveInfinity;

            StartUpOnCorner();
        }
        protected override void FixedUpdate(float deltaTime)
        {
            // Velocity is zeroed every step so physics does not move the character during the
            // scripted climb.
            _tpcData.RigidbodyTPC.velocity = Vector3.zero;


            // Runs only in the second phase, from 1.0 to 1.5 s, moving at 2 units per second.
            if ((_currentTimer > _upingTime) || (_currentTimer < _upingTimeByAnimatorMove))
            {
                return;
            }
            _currentTimer += deltaTime;
            _tpcData.TransformTPC.position = Vector3.MoveTowards(_tpcData.TransformTPC.position, _uppingEndPosition, deltaTime * 2.0f);
            if (_currentTimer > _upingTime)
            {
                _tpcData.ConnectedToOtherBody = null;
            }
        }
        protected override void AnimatorMove(float deltaTime)
        {
            // Root-motion phase: the timer advances by the animator's delta until it passes 1.0.
            if (_currentTimer > _upingTimeByAnimatorMove)
                return;

            _currentTimer += deltaTime;
            Vector3 deltaPosition = _tpcData.AnimatorTPC.deltaPosition;
            _tpcData.TransformTPC.position += deltaPosition;

        }


        private void StartUpOnCorner()
        {
            _tpcData.CurrentAnimationType = TPC_Animator.AnimationType.climbingHumanUpFromStay;
            _currentTimer = 0.0f;


        }
    }
}
