/*
 * Performs the same two-phase ledge climb for a low ledge met while walking, at priority 15 while
 * the animation type is climbingHumanUp, which the walking detector sets. Animator root motion
 * moves the character for the first 0.8 s, then FixedUpdate slides it toward the end point until
 * 1.2 s, when ConnectedToOtherBody is cleared. Unlike the hang version, its Start leaves the
 * animation type unchanged.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityClimbingOnCornerFromWalk : TPCAbstractAbility
    {
        private Vector3 _uppingEndPosition = Vector3.zero;
        private float _upingTime = 1.2f;
        private float _upingTimeByAnimatorMove = 0.8f;
        private float _currentTimer = float.PositiveInfinity;


        public TPCAbilityClimbingOnCornerFromWalk(DataTPC data) : base(data) { }

        public override int Codition()
        {
            if (_tpcData.CurrentAnimationType == TPC_Animator.AnimationType.climbingHumanUp)
                return 15;
            else
                return 0;
        }

        protected override void Start()
        {
            _tpcData.TransformTPC.position = _tpcData.ConnectedToOtherBody.TransformPoint(_tpcData.LocalConnectedPosition);
            // End point: 1 unit above the anchor against gravity and 0.7 units along the forward
            // as it is before the LookAt.
            _uppingEndPosition = _tpcData.ConnectedToOtherBody.TransformPoint(_tpcData.LocalConnectedPosition) - GlobalGravity.GetGravity(_tpcData.TransformTPC.position).normalized * 1 + _tpcData.TransformTPC.forward*0.7f;
            _tpcData.TransformTPC.LookAt(_tpcData.TransformTPC.position + _tpcData.ConnectedToOtherBody.TransformVector(_tpcData.LocalConnectedForward), _tpcData.ConnectedToOtherBody.TransformVector(_tpcData.LocalConnectedUp));
            _tpcData.RigidbodyTPC.velocity = Vector3.zero;
            _currentTimer = float.PositiveInfinity;

            StartUpOnCorner();
        }
        protected override void FixedUpdate(float deltaTime)
        {
            _tpcData.RigidbodyTPC.velocity = Vector3.zero;

            // Second phase only, from 0.8 to 1.2 s.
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
            // Root-motion phase until the timer passes 0.8.
            if (_currentTimer > _upingTimeByAnimatorMove)
                return;

            _currentTimer += deltaTime;
            Vector3 deltaPosition = _tpcData.AnimatorTPC.deltaPosition;
            _tpcData.TransformTPC.position += deltaPosition;
        }

        private void StartUpOnCorner()
        {
            _currentTimer = 0.0f;
        }
    }
}
