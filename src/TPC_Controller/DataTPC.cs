/*
 * Holds per-character state and sets up its physics. The constructor wires a Human interactive
 * object into the HitBox, wraps the Animator in a MoveInterface, and adds a Rigidbody and a
 * frictionless CapsuleCollider. Properties for animation state push changes straight into Animator
 * parameters, and the ground flag switches to a landing or falling animation when it changes.
 * Other fields, such as connection offsets, target velocity and the auto move target, are plain
 * storage shared with other code.
 */
using TPC_Animator;
using TPC_Controller.PelveDor;
using UnityEngine;

namespace TPC_Controller
{
    public class DataTPC
    {
        public enum RagdollState
        {
            standable, 
            grouped,
            dead
        };
        
		private AbilitysActivatorsData _abilityActivData;
        private Transform _transform;
        private Animator _animator;
        private Rigidbody _rigidbody;
        private MoveInterface _moveAxis; 
		private CapsuleCollider _capsuleCollider;

        private Transform _rightHandItem;
        private Transform _connectedToOtherBody;
		private bool _footsOnGround = true;
        
        private Vector3 _targetVelocity = Vector3.zero;
        /// <summary>
        /// Offsets relative to ConnectedToOtherBody, defaulting to zero position with the world
        /// forward and up directions.
        /// </summary>
        private Vector3 _localConnectedPosition = Vector3.zero;
        private Vector3 _localConnectedForward = Vector3.forward;
        private Vector3 _localConnectedUp = Vector3.up;

		private AnimationType _currentAnimationType;
		private int _holdAnimationType;

        private RagdollState _currentRagdollState;

        private Human _humanInteractiveObject;

        /// <summary>
        /// Public field that stays null until other code assigns a move request.
        /// </summary>
        public AutoMoveTarget autoMoveTarget;

		/// <summary>
		/// Needs HitBox and Animator components already on the transform; the Rigidbody and
		/// CapsuleCollider are added here rather than looked up.
		/// </summary>
		public DataTPC(Transform transform)
        {
            _abilityActivData = new AbilitysActivatorsData();

            _transform = transform;
            _humanInteractiveObject = new Human(this, _transform);
            transform.GetComponent<HitBox>().SetInteractiveObject(_humanInteractiveObject);

            _animator = transform.GetComponent<Animator>();
            _moveAxis = new MoveInterface(_animator);

			_rigidbody = transform.gameObject.AddComponent<Rigidbody>();
			// With gravity off and rotation frozen, any fall or turn comes from code rather than
			// from the physics engine.
			_rigidbody.useGravity = false;
			_rigidbody.mass = 70;
			_rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

			_capsuleCollider = transform.gameObject.AddComponent<CapsuleCollider>();

			// With centre one unit up and height 1, the capsule spans from 0.5 to 1.5 units above
			// the transform's origin.
			_capsuleCollider.center = Vector3.up;
			_capsuleCollider.radius = 0.3f;
			_capsuleCollider.height = 1f;
			// Zero friction so contact with walls or the floor doesn't slow movement that code
			// drives.
			_capsuleCollider.material = new PhysicMaterial ();
			_capsuleCollider.material.dynamicFriction = 0.0f;
			_capsuleCollider.material.staticFriction = 0.0f;

			// With root motion off the Animator doesn't move the transform, so position comes from
			// the Rigidbody.
			AnimatorTPC.applyRootMotion = false;
        }

        public Transform TransformTPC
        {
            get{return _transform;}
        }

		public Rigidbody RigidbodyTPC{
			get{return _rigidbody;}
		}

		public Animator AnimatorTPC{
			get{return _animator;}
		}

        public MoveInterface MoveAxis
        {
            get { return _moveAxis; }
        }

		/// <summary>
		/// Only a change of value picks an animation: landing, unless a climb animation is playing,
		/// or falling, unless a jump animation is playing. Setting the same value again only stores
		/// it.
		/// </summary>
		public bool isFootsOnGround{
			set{ 
				if (_footsOnGround != value) {
					if (value) {
						if (CurrentAnimationType != AnimationType.climbingHumanUpFromStay && CurrentAnimationType != AnimationType.climbingHumanUp)
							CurrentAnimationType = AnimationType.landingIdleHard;
					} else {
						if (CurrentAnimationType != AnimationType.jumpIdle && CurrentAnimationType != AnimationType.jumpRunLU && CurrentAnimationType != AnimationType.jumpRunRU)
							CurrentAnimationType = AnimationType.falling;
					}
				}
				_footsOnGround = value;
			}
			get{return _footsOnGround;}
		}

        public Vector3 TargetVelocity
        {
            get { return _targetVelocity; }
            set { _targetVelocity = value; }
        }

        public Transform RightHandItem
        {
            get { return _rightHandItem; }
            set { _rightHandItem = value; }
        }

        public Transform ConnectedToOtherBody
        {
            get { return _connectedToOtherBody; }
            set { _connectedToOtherBody = value; }
        }

        public Vector3 LocalConnectedPosition
        {
            get { return _localConnectedPosition; }
            set { _localConnectedPosition = value; }
        }

        public Vector3 LocalConnectedForward
        {
            get { return _localConnectedForward; }
            set { _localConnectedForward = value; }
        }

        public Vector3 LocalConnectedUp
        {
            get { return _localConnectedUp; }
            set { _localConnectedUp = value; }
        }

        public AnimationType CurrentAnimationType
        {
            get => _currentAnimationType;
            set 
            {
	            // Skips the Animator write when the value is unchanged; otherwise the enum's
	            // integer value goes to the AnimationNum parameter.
	            if(_currentAnimationType == value)
		            return;
                _currentAnimationType = value;
                AnimatorTPC.SetInteger("AnimationNum", (int)_currentAnimationType);
			}
        }

        public int HoldAnimationType
        {
            get { return _holdAnimationType; }
            set
            {
                // Unlike CurrentAnimationType, this writes to the Animator on every set, even when
                // the value is unchanged.
                _holdAnimationType = value;
                AnimatorTPC.SetInteger ("HoldAnimation", _holdAnimationType);
            }
        }

        public RagdollState CurrentRagdollState
        {
            get { return _currentRagdollState; }
            set { _currentRagdollState = value; }
        }

        public Human HumanInteractiveObject
        {
            get { return _humanInteractiveObject; }
        }
        
        public AbilitysActivatorsData AbilityActivData
        {
            get { return _abilityActivData; }
        }
        
        private void InitAnimatorBehaviours()
		{
        }
    }
}
