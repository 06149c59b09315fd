/*
 * Turns player input into the three axes of a TPCActionMoveInput each frame. The order is forward,
 * turn, strafe, because turning reads the forward value just set. Without a look target the
 * character turns toward the camera's facing while moving and never strafes. With one, it faces
 * the target, strafes on Horizontal and is held back from walking into it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
namespace TPC_Controller
{
	public class TPCActionHandlerMove : TPCActionUserHandlerAbstract
	{
		
		private TPCActionMoveInput _actionMoveInput;
		private const string _verticalInput = "Vertical";
		private const string _inputHorizontal = "Horizontal";
		/// <summary>
		/// These start at negative infinity so the first computed value always differs and gets
		/// sent.
		/// </summary>
		float _verticalValue = float.NegativeInfinity;
		float _valueTurn = float.NegativeInfinity;
		float _valueStrafe = float.NegativeInfinity;
		public TPCActionHandlerMove(TPCAbstractAction action, UserControllerData data) : base(action, data)
		{
			_actionMoveInput = action as TPCActionMoveInput;
		}
		public override void Update (float deltaTime)
		{
			FreeMovingUpdate ();
		}
		private void FreeMovingUpdate()
		{
			ForvardInputHandler ();
			TurnInputHandler ();
			StrafeInputHandler ();
		}
		private void ForvardInputHandler()
		{
			float val = CrossPlatformInputManager.GetAxis (_verticalInput);
			if (Mathf.Abs (val) < 0.2f)
			{
				val = 0;
			}
			// Fire3 halves the speed; e.g. a full Vertical of 1 becomes 0.5.
			if (CrossPlatformInputManager.GetButton ("Fire3"))
			{
				val /= 2;
			}
			if (Data.LookTarget)
			{
				Vector3 direction = Data.TPC_Transform.InverseTransformPoint (Data.LookTarget.position);
				// A target more than 1.5 units ahead allows at most 0.5 forward; a nearer target
				// still ahead allows no forward; a target behind leaves the value unclamped.
				if (direction.z > 1.5f)
				{
					val = Mathf.Clamp (val, -1, 0.5f);
				}
				else
				{
					if (direction.z > 0)
					{
						val = Mathf.Clamp (val, -1, 0);
					}
				}
			}
			if (_verticalValue != val)
			{
				_verticalValue = val;
				_actionMoveInput.ForwardAxis = _verticalValue;
			}
		}

		private void TurnInputHandler()
		{
			if (Data.LookTarget)
			{
				Vector3 direction = Data.TPC_Transform.InverseTransformPoint (Data.LookTarget.position);
				if (direction.z > 0)
				{
				
					// E.g. a target at local (1, 0, 1) gives 0.707 times 4, about 2.83; this
					// branch sends its value every frame.
					_valueTurn = direction.normalized.x * 4;
				} 
				else 
				{
					if (direction.x > 0)
					{
						_valueTurn = 1;
					} 
					else 
					{
						_valueTurn = -1;
					}
				}
				_actionMoveInput.TurnAxis = _valueTurn;
				return;
			}
			float valueTurn = 0;
			if (_verticalValue != 0)
			{
				// Character forward in camera space, which needs Camera.main; e.g. (1, 0, 0) gives
				// -0.5 and (0.6, 0, 0.8) gives -0.3.
				Vector3 normal = Camera.main.transform.InverseTransformDirection (Data.TPC_Transform.forward);
				if (normal.z > 0)
				{
					valueTurn = Mathf.Clamp (-normal.x / 2, -0.5f, 0.5f);
				} 
				else if (normal.x > 0)
				{
					valueTurn = -0.5f + normal.z / 2;
				} 
				else 
				{
					valueTurn = 0.5f - normal.z / 2;
				}
			}
			if (_valueTurn != valueTurn)
			{
				_valueTurn = valueTurn;
				_actionMoveInput.TurnAxis = _valueTurn;
			}
		}

		private void StrafeInputHandler()
		{
			if (Data.LookTarget == null)
			{
				if (_valueStrafe != 0)
				{
					_valueStrafe = 0;
					_actionMoveInput.StrafeAxis = _valueStrafe;
				}
				return;
			}
			float val = CrossPlatformInputManager.GetAxis (_inputHorizontal);
			if (Mathf.Abs (val) < 0.2f)
			{
				val = 0;
			}

			if (_valueStrafe != val)
			{
				_valueStrafe = val;
				_actionMoveInput.StrafeAxis = _valueStrafe;
			}
		}
	}
}
