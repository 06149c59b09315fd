/*
 * Always runs, at priority 7, and each fixed step recomputes isFootsOnGround. It casts a ray along
 * gravity on the Default layer, starting one unit above the character's position.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityDetectOnGround : TPCAbstractAbility
    {
        public TPCAbilityDetectOnGround(DataTPC data) : base(data){}

        public override int Codition()
        {
            return 7;
        }

        protected override void FixedUpdate(float deltaTime)
        {
            CheckGroundState(GlobalGravity.GetGravity(_tpcData.TransformTPC.position));
        }
        private void CheckGroundState(Vector3 gravitation)
        {
            RaycastHit hitInfo = new RaycastHit();
            int groundMask = LayerMask.GetMask(new string[] { "Default" });
            float tolerance = 1.0f;
            // Grounded, the tolerance stays 1. Airborne, it becomes the distance covered in one
            // physics step, held between 0.2 and 100.
            if (!_tpcData.isFootsOnGround)
            {
                tolerance = Mathf.Clamp(_tpcData.RigidbodyTPC.velocity.magnitude * Time.fixedDeltaTime, 0.2f, 100.0f);
            }
            // Moving faster than 4 at more than 110 degrees from gravity counts as leaving the
            // ground regardless of the ray, so a jump is not caught by the ground check.
            if (_tpcData.RigidbodyTPC.velocity.magnitude > 4.0f && Vector3.Angle(_tpcData.RigidbodyTPC.velocity, gravitation) > 110.0f)
            {
                if (_tpcData.isFootsOnGround == true)
                {
                    _tpcData.isFootsOnGround = false;
                }
                return;
            }
            float groundHeight = 0.0f;
            if (Physics.Raycast(_tpcData.TransformTPC.position - gravitation.normalized, gravitation.normalized, out hitInfo, 1.0f + tolerance, groundMask)==true)
            {
                // The ray starts 1 unit up, so this is the gap below the feet. Example: airborne
                // at speed 10 with a 0.02 s step gives tolerance 0.2 and ray length 1.2. A hit at
                // 1.1 gives a gap of 0.1, which is under 0.2, so the character is grounded. A miss
                // sets the gap to the tolerance, which fails the strict check.
                groundHeight = hitInfo.distance - 1.0f;
            }
            else
            {
                groundHeight = tolerance;
            }

            if (groundHeight < tolerance)
            {
                _tpcData.isFootsOnGround = true;

            }
            else
            {
                _tpcData.isFootsOnGround = false;
            }
        }
    }
}
