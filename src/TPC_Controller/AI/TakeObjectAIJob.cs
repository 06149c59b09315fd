/*
 * Brings a character to ObjectForTake and takes it in the right hand. Every 0.2 s Update steers
 * toward the object and asks both interaction actions about that one object. The answers come back
 * as events. A matching TakeInteraction among the available ones is started, and a matching
 * HoldInteraction among the active ones completes the job with true. The job breaks when the
 * object is null.
 */
using UnityEngine;
using TPC_Controller.PelveDor;
namespace TPC_Controller.AI
{
	public class TakeObjectAIJob : AbstractAIJob
	{
		private InteractiveObject _objectForTake;
		private TPCActionMoveInput _moveAction;
		private TPCActionGetAvalibleInteractions _getInteractionAction;
		private TPCActionOnStartUniversal _getActiveInteractionAction;
		private float updateInterval = 0.2f;
		private float nextTimeUpdate;
		private TakingTypes _takeType = TakingTypes.inRightHand;

		public TakeObjectAIJob()
		{

		}

		public InteractiveObject ObjectForTake
		{
			get
			{
				return _objectForTake;
			}
			set
			{
				_objectForTake = value;
			}
		}

		public override void Update (float deltaTime)
		{
			if (_objectForTake == null)
			{
				Break ();
				return;
			}
			if (Time.time < nextTimeUpdate)
			{
				return;
			}
			nextTimeUpdate = Time.time + updateInterval;
			if (_moveAction != null)
			{
				Vector3 direction = _aiController.transform.InverseTransformPoint(_objectForTake.ObjTransform.position);
				// Within 0.5 units the axes keep their last values.
				if (direction.magnitude > 0.5f)
				{
					// Forward speed is capped at half in either direction; e.g. the object at
					// local (1, 0, 1) gives ForwardAxis 0.5 and TurnAxis about 0.71.
					_moveAction.ForwardAxis = Mathf.Clamp (direction.normalized.z, -0.5f, 0.5f);
					_moveAction.TurnAxis = direction.normalized.x;
				}
			}
			if (_getInteractionAction != null)
			{
				_getInteractionAction.StartAction (new InteractiveObject[1]{_objectForTake});
			}
			if (_getActiveInteractionAction != null)
			{
				_getActiveInteractionAction.StartAction (new InteractiveObject[1]{_objectForTake});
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
			if (action is TPCActionGetAvalibleInteractions)
			{
				_getInteractionAction = action as TPCActionGetAvalibleInteractions;
			}
			// Matched by action type rather than by class, then cast to TPCActionOnStartUniversal.
			if (action.ActionType == TPCActionTypes.getActiveInteractions)
			{
				_getActiveInteractionAction = action as TPCActionOnStartUniversal;
			}
		}
		public override void RemoveTPCAction (TPCAbstractAction action)
		{
			if (action == _moveAction)
			{
				_moveAction = null;
			}
			if (action == _getInteractionAction)
			{
				_getInteractionAction = null;
			}
			if (action == _getActiveInteractionAction)
			{
				_getActiveInteractionAction = null;
			}
		}

		public override void AddTPCEvent (TPCEvent tpcEvent)
		{
			// Success needs a hold interaction on the same object with the same taking type; other
			// active interactions are ignored.
			if (tpcEvent.EventType == TPCEventTypes.activeInteractions)
			{
				Interaction[] inters = tpcEvent.Value as Interaction[];
				for (int i = 0; i < inters.Length; i++)
				{
					if (inters [i].SubmessiveObject == _objectForTake)
					{
						if (inters [i] is HoldInteraction)
						{
							if ((inters[i] as HoldInteraction).TakingType == _takeType)
							{
								Complite(true);
								return;
							}
						}
					}

				}
				return;
			}

			if (tpcEvent.EventType == TPCEventTypes.avalibleInteractions)
			{
				Interaction[] inters = tpcEvent.Value as Interaction[];

				for (int i = 0; i < inters.Length; i++)
				{
					// Only the first matching take interaction is started per event.
					if (inters [i] is TakeInteraction && inters [i].SubmessiveObject == _objectForTake)
					{
						if ((inters [i] as TakeInteraction).TakingType == _takeType)
						{
							inters [i].Start();

							return;
						}
					}
				}
			}
		}

	}
}
