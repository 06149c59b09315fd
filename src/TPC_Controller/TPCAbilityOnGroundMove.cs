/*
 * Drives the character from animator root motion and reports priority 3 unconditionally.
 * AnimatorMove flattens each root-motion displacement against gravity, turns it into a target
 * velocity and records the signed yaw of the root rotation. FixedUpdate then sets the rigidbody to
 * that velocity in one velocity change, pulls the character toward the ground beneath it and
 * aligns it to gravity using the recorded yaw.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityOnGroundMove : TPCAbstractAbility
    {
        private float _animatorDeltaYRotation = 0;
        private float _alignToSurfaceSpeed = 1.0f;
        public TPCAbilityOnGroundMove(DataTPC data) : base(data) { }

        public override int Codition()
        {
            return 3;
        }

        protected override void FixedUpdate(float deltaTime)
        {
            Vector3 gravitiation = GlobalGravity.GetGravity(_tpcData.TransformTPC.position);
            // A VelocityChange of target minus current leaves the velocity equal to the target
            // after this step, independent of mass.
            _tpcData.RigidbodyTPC.AddForce(_tpcData.TargetVelocity - _tpcData.RigidbodyTPC.velocity, ForceMode.VelocityChange);
            AlignToTheSurface(_alignToSurfaceSpeed*deltaTime, gravitiation);
            GlobalGravity.AlignTransformByVector(_tpcData.TransformTPC, gravitiation, _animatorDeltaYRotation);
        }
        protected override void AnimatorMove(float deltaTime)
        {
            Vector3 deltaPosition = _tpcData.AnimatorTPC.deltaPosition;
            deltaPosition = Vector3.ProjectOnPlane(deltaPosition, -GlobalGravity.GetGravity(_tpcData.TransformTPC.position));

            Quaternion deltaRotation = _tpcData.AnimatorTPC.deltaRotation;
            Vector3 axis;
            float rotationAmount;
            deltaRotation.ToAngleAxis(out rotationAmount, out axis);
            // Flipping the angle when the axis's y is negative gives a signed yaw; for example 5
            // degrees about (0,-1,0) becomes -5.
            if (axis.y < 0) {                rotationAmount = -rotationAmount;            }
            _animatorDeltaYRotation = rotationAmount;

            // A zero delta is skipped to avoid dividing by zero, and the previous target velocity
            // is kept.
            if(deltaTime>0)
            {
                _tpcData.TargetVelocity = deltaPosition / deltaTime;
            }

        }

        private void AlignToTheSurface(float alignSpeed, Vector3 gravitation)
        {
            RaycastHit hitInfo = new RaycastHit();
            int groundMask = LayerMask.GetMask(new string[] { "Default" });


            float groundHeight = 0.0f;
            float rayMaxLenght = 2.0f;
            // The ray starts 1 unit up and reaches 2, so ground up to 1 unit below the position is
            // found; the height is negative if the ground lies above it.
            if (Physics.Raycast(_tpcData.TransformTPC.position - gravitation.normalized, gravitation.normalized, out hitInfo, rayMaxLenght, groundMask) == true)
            {
                groundHeight = hitInfo.distance - 1.0f;
            }
            else
            {
                groundHeight = rayMaxLenght;
            }
            // Acts only while grounded and the ray found the ground. The step is alignSpeed times
            // speed, with speed held to at least 1.
            if (_tpcData.isFootsOnGround==true && groundHeight!=0 && groundHeight!=rayMaxLenght)
            {
                // Example: 1 × a 0.02 s step at a target speed of 3 moves the character 0.06 units
                // toward the hit point.
                _tpcData.TransformTPC.position = Vector3.MoveTowards(_tpcData.TransformTPC.position, hitInfo.point, alignSpeed * Mathf.Clamp(_tpcData.TargetVelocity.magnitude, 1.0f, 1000.0f));
            }
        }

    }
}
