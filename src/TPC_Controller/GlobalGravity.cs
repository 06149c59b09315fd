using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Gravity as the characters feel it, and the alignment of a character to it.
    /// </summary>
    public static class GlobalGravity
    {
        public static Vector3 GetGravity(Vector3 position)
        {
            return Physics.gravity;
        }

        /// <summary>
        /// Turns the transform so its up is against the gravity, keeping its heading, then by
        /// yRotation degrees about that up.
        /// </summary>
        public static void AlignTransformByVector(Transform transform, Vector3 gravity, float yRotation)
        {
            Vector3 up = -gravity.normalized;
            Vector3 forward = Vector3.ProjectOnPlane(transform.forward, up);
            transform.rotation = Quaternion.AngleAxis(yRotation, up) * Quaternion.LookRotation(forward, up);
        }
    }
}
