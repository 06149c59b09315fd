/*
 * Wraps an Animator so that four movement axes are stored clamped to -1..1 and sent to the
 * Animator float parameters Forward, Turn, Strafe and Vertical on every set. Getters return the
 * last clamped value, not a value read back from the Animator.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class MoveInterface
    {
        private float _forwardAxis;
        private float _turnAxis;
        private float _strafeAxis;
        private float _verticalAxis;

        /// <summary>
        /// The hashes are static, shared by all instances and refilled by each constructor; they
        /// come out the same every time because the names are fixed.
        /// </summary>
        private static int _hashForward = 0;
        private static int _hashTurn;
        private static int _hashStrafe;
        private static int _hashVertical;
        
        private Animator _animator;

        public MoveInterface(Animator animator) {
            _animator = animator;
            _hashForward = Animator.StringToHash("Forward");
            _hashTurn = Animator.StringToHash("Turn");
            _hashStrafe = Animator.StringToHash("Strafe");
            _hashVertical = Animator.StringToHash("Vertical");
        }

        public float ForwardAxis{
            set
            {
                // Setting 1.7 stores and sends 1; setting -0.4 passes unchanged.
                _forwardAxis = Mathf.Clamp(value, -1f, 1f);
                _animator.SetFloat(_hashForward, _forwardAxis);
            }
            get{ return _forwardAxis; }
        }

        public float TurnAxis{
            set
            {
                _turnAxis = Mathf.Clamp(value, -1f, 1f);
                _animator.SetFloat(_hashTurn, _turnAxis);
            }
            get{ return _turnAxis; }
        }

        public float StrafeAxis{
            set
            {
                _strafeAxis = Mathf.Clamp(value, -1f, 1f);
                _animator.SetFloat(_hashStrafe, _strafeAxis);
            }
            get{ return _strafeAxis; }
        }

        public float VerticalAxis
        {
            set
            {
                _verticalAxis = Mathf.Clamp(value, -1f, 1f);
                _animator.SetFloat(_hashVertical, _verticalAxis);
            }
            get { return _verticalAxis; }
        }
    }
}
