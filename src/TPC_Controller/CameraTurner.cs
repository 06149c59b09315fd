using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// On the main camera: while LookTarget is set, the camera turns toward it each frame.
    /// </summary>
    public class CameraTurner : MonoBehaviour
    {
        [SerializeField]
        private float _turnSpeed = 180f;

        public Transform LookTarget { get; set; }

        void LateUpdate()
        {
            if (LookTarget == null)
                return;
            Quaternion toTarget = Quaternion.LookRotation(LookTarget.position - transform.position);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, toTarget, _turnSpeed * Time.deltaTime);
        }
    }
}
