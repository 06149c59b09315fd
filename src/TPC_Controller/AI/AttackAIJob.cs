/*
 * Drives a character at Target, deciding every 0.1 s. It walks forward until the target is within
 * 1.5 units ahead, turns to face it and strafes by a random phase. When the target is close and
 * nearly straight ahead, it starts either the attack or the block action at random. Actions come
 * and go through AddTPCAction and RemoveTPCAction; the job breaks once Target is null, and
 * Complite zeroes every movement axis after firing the callback.
 */
using UnityEngine;
using TPC_Controller.PelveDor;
namespace TPC_Controller.AI
{
	public class AttackAIJob : AbstractAIJob
	{
		private TPCActionMoveInput _moveAction;
		private TPCActionAttack _attackAction;
		private TPCActionAttack _blockAction;
		private Transform _target;
		private float updateInterval = 0.1f;
		private float nextTimeUpdate;
		private float _strafePhase;
		private float _nextTimeStrafePhaseCalc;

		public AttackAIJob()
		{

		}

		public Transform Target
		{
			get
			{
				return _target;
			}
			set
			{
				_target = value;
			}
		}

		void StrafePhaseCalc()
		{
			// A new phase is drawn every 2 s: about 70% of draws give 0, meaning no strafe, and
			// the rest split evenly between 1 and -1.
			_nextTimeStrafePhaseCalc = Time.time + 2f;
			if (Random.value > 0.3f)
			{
				_strafePhase = 0;
				return;
			}

			if (Random.value > 0.5f)
			{
				_strafePhase = 1;
			}
			else
			{
				_strafePhase = -1;
			}

		}

		public override void Update (float deltaTime)
		{
			if (Target == null)
			{
				Break();
				return;
			}
			// Throttles decisions to one per updateInterval; deltaTime is not used.
			if (Time.time < nextTimeUpdate)
			{
				return;
			}
			if (Time.time > _nextTimeStrafePhaseCalc)
			{
				StrafePhaseCalc();
			}
			nextTimeUpdate = Time.time + updateInterval;
			if (_moveAction != null)
			{
				// Target in the character's local space, so z is distance ahead and x is the
				// offset to the right; e.g. (0.5, 0, 3) gives ForwardAxis 0.5 and TurnAxis about
				// 0.16.
				Vector3 direction = _aiController.transform.InverseTransformPoint(Target.position);
				if (direction.z > 1.5f)
				{
					_moveAction.ForwardAxis = 0.5f;
				}
				else
				{
					_moveAction.ForwardAxis = 0;
					// A normalized z above 0.8 means the target lies within about 37 degrees of
					// straight ahead.
					if (direction.normalized.z > 0.8f)
					{
						if (Random.value > 0.05f)
						{
							_moveAction.StrafeAxis = 0;
						}
						if (Random.value > 0.5f)
						{
							if (_attackAction != null)
							{
								_attackAction.StartAction ();
							}
						}
						else
						{
							if (_blockAction != null)
							{
								_blockAction.StartAction ();
							}
						}
					}
				}
				if (direction.z > 0)
				{
					_moveAction.TurnAxis = direction.normalized.x * 1;
					_moveAction.StrafeAxis = _strafePhase;
				} 
				else 
				{
					// Target behind: turn at full rate toward its side and stop strafing.
					_moveAction.StrafeAxis = 0;
					if (direction.x > 0)
					{
						_moveAction.TurnAxis = 1;
					} 
					else 
					{
						_moveAction.TurnAxis = -1;
					}
				}
			}
		}
		public override void Complite(bool result)
		{
			base.Complite(result);
			if (_moveAction != null)
			{
				_moveAction.ForwardAxis = 0;
				_moveAction.TurnAxis = 0;
				_moveAction.StrafeAxis = 0;
			}
		}
		public override void AddTPCAction (TPCAbstractAction action)
		{
			if (action is TPCActionMoveInput)
			{
				_moveAction = action as TPCActionMoveInput;
			}
			// Assumes every action of type attack is a TPCActionAttack; block goes to _blockAction
			// and any other attack type to _attackAction, and a later action replaces an earlier
			// one.
			if (action.ActionType == TPCActionTypes.attack)
			{
				TPCActionAttack.AttackTypes type = (action as TPCActionAttack).AttackType;
				switch(type)
				{
				case TPCActionAttack.AttackTypes.block:
					{
						_blockAction = action as TPCActionAttack;
						break;
					}
				default:
					{
						_attackAction = action as TPCActionAttack;
						break;
					}

				}
			}
		}
		public override void RemoveTPCAction (TPCAbstractAction action)
		{
			if (action == _moveAction)
			{
				_moveAction = null;
			}
			if (action == _attackAction)
			{
				_attackAction = null;
			}
			if (action == _blockAction)
			{
				_blockAction = null;
			}
		}

	}
}
