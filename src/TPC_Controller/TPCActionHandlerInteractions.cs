/*
 * Each Update collects the InteractiveObject of every visible item and starts the action with
 * them. The action's answer comes back as an avalibleInteractions event and replaces
 * _interactions. Presses act on that last answer: the named button starts the first
 * TakeInteraction, and Cancel starts the first DropInteraction.
 */
using UnityEngine;
using TPC_Controller.PelveDor;
using UnityStandardAssets.CrossPlatformInput;
namespace TPC_Controller
{
	public class TPCActionHandlerInteractions : TPCActionUserHandlerAbstract
	{
		private string _buttonName = string.Empty;
		private Interaction[] _interactions = new Interaction[0];

		public TPCActionHandlerInteractions(TPCAbstractAction action, UserControllerData data, string buttonName) : base(action, data)
		{
			_buttonName = buttonName;
		}
		public override void Update (float deltaTime)
		{
			System.Collections.Generic.List<InteractiveObject> interObjsFromVisibleItems = new System.Collections.Generic.List<InteractiveObject>();
			foreach (IVisibleItem item in Data.VisibleItems)
			{
				interObjsFromVisibleItems.Add (item.GetInteractiveObject ());
			}
			Action.StartAction (interObjsFromVisibleItems.ToArray());


			if(CrossPlatformInputManager.GetButtonDown (_buttonName))
			{
				foreach(Interaction item in _interactions)
				{
					if(item is TakeInteraction)
					{
						item.Start ();
						break;
					}	
				}
			}

			if(CrossPlatformInputManager.GetButtonDown ("Cancel"))
			{
				foreach(Interaction item in _interactions)
				{
					if(item is DropInteraction)
					{
						item.Start ();
						break;
					}	
				}
			}
		}

		public override void AddTPCEvent (TPCEvent tpcEvent)
		{
			if (tpcEvent.EventType == TPCEventTypes.avalibleInteractions)
			{
				// The list is kept until the next event, so a press uses the answer from an
				// earlier frame.
				_interactions = tpcEvent.Value as Interaction[];
			}
		}
	}
}
