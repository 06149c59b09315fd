/*
 * Looks for a ledge edge about two units up on every fixed step, being always active at priority
 * 1. On a hit it switches the animation type to climbingHumanStay, connects the character to the
 * hit body and zeroes velocity. The hang anchor, facing and up are stored in that body's local
 * space, so they follow it if it moves. The static DetectCorner does the geometry with three rays
 * on layer mask 1 and is shared with the walking detector.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityHumanCornerClimbingDetectFromFalling : TPCAbstractAbility
    {
        public TPCAbilityHumanCornerClimbingDetectFromFalling(DataTPC data) : base(data) { }

        public override int Codition()
        {
            return 1;
        }

        protected override void FixedUpdate(float deltaTime)
        {
            Vector3 cornerPoint;
            Vector3 characterForward;
            Transform otherBody = null;
            if (DetectCorner(_tpcData.TransformTPC, 2.0f, out cornerPoint, out characterForward, out otherBody)==true)
            {
                _tpcData.CurrentAnimationType = TPC_Animator.AnimationType.climbingHumanStay;
                _tpcData.ConnectedToOtherBody = otherBody;
                // Hang anchor: 1.5 units below the corner along gravity and 0.5 units back from
                // the wall.
                _tpcData.LocalConnectedPosition =   otherBody.InverseTransformPoint(cornerPoint + GlobalGravity.GetGravity(_tpcData.TransformTPC.position).normalized * 1.5f - characterForward * 0.5f);
                _tpcData.LocalConnectedForward =    otherBody.InverseTransformVector(characterForward);
                _tpcData.LocalConnectedUp =         otherBody.InverseTransformVector(-GlobalGravity.GetGravity(_tpcData.TransformTPC.position).normalized);
                _tpcData.RigidbodyTPC.velocity = Vector3.zero;
            }

        }


        /// <summary>
        /// Fails unless the character is within 10 degrees of upright against gravity. Ray one,
        /// 1.25 × height up and 1 unit forward, must hit nothing, leaving room above the ledge. Ray
        /// two, cast from that ray's end down along gravity for 1 unit, must hit the ledge top. Ray
        /// three, at height and 1 unit forward, must hit a wall within 65 degrees of facing the
        /// character. Example, height 2: the top must lie 1.5 to 2.5 units above the position.
        /// </summary>
        public static bool DetectCorner(Transform character, float height, out Vector3 cornerPoint, out Vector3 characterLoockVector, out Transform otherBody)
        {
            cornerPoint = Vector3.zero;
            characterLoockVector = Vector3.zero;
            otherBody = null;
            int obstruction = 1; // Default

            Vector3 gravity = GlobalGravity.GetGravity(character.position).normalized;

            if (Vector3.Angle(-gravity, character.up) > 10.0f)
                return false;



            float wallHeight = height;
            float rayStartHeight = height * 1.25f;
            float rayLenght = 1.0f;

            RaycastHit hit;

            if (Physics.Raycast(character.position - gravity * rayStartHeight, character.forward, rayLenght, obstruction))
            {
                return false;
            }

            Vector3 gravityPoint;
            Vector3 wallPoint;
            Vector3 wallNormal;
            if (Physics.Raycast(character.position - gravity * rayStartHeight + character.forward * rayLenght, gravity, out hit, rayLenght, obstruction))
            {
                gravityPoint = hit.point;
                if (Physics.Raycast(character.position - gravity * wallHeight, character.forward, out hit, rayLenght, obstruction))
                {
                    if (Vector3.Angle(-hit.normal, character.forward) > 65.0f)
                    {
                        return false;
                    }
                    wallPoint = hit.point;
                    wallNormal = hit.normal;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // hit holds the wall ray's result here, so the wall's transform becomes the connected
            // body.
            otherBody = hit.transform;
            // Facing is the inward wall normal flattened onto the plane perpendicular to gravity.
            characterLoockVector = Vector3.ProjectOnPlane(-wallNormal, -gravity).normalized;
            // Raises the wall hit against gravity by the distance between the two hits, measured on
            // the gravity axis, to the top edge.
            cornerPoint = Vector3.Distance(Vector3.Project(gravityPoint, gravity), Vector3.Project(wallPoint, gravity)) * -gravity + wallPoint;


            // Example with gravity straight down: a top hit at height 2.3 and a wall hit at 2.0
            // put the corner 0.3 above the wall hit.
            return true;
        }
    }
}
