/*
 * Feeds player input to a character. For each action TPCController hands it, it creates the
 * matching handler (move, jump, interactions or visible items) over one shared UserControllerData.
 * Each frame it updates every handler and forwards every event to all of them. Handlers are keyed
 * by action type, and the array used for iteration is rebuilt after each add or remove.
 */
using UnityEngine;

namespace TPC_Controller
{
	public class UserController : MonoBehaviour, ITPCActionsHandler 
	{
		private UserControllerData _data;
		private TPCActionHandlerAbstract[] _handlers;
		private System.Collections.Generic.Dictionary <TPCActionTypes, TPCActionHandlerAbstract> _actionHandlers = 
			new System.Collections.Generic.Dictionary<TPCActionTypes, TPCActionHandlerAbstract>();


		public UserController ()
		{
		}

		public Transform LookTarget
		{
			get
			{
				return _data.LookTarget;
			}
			set
			{
				_data.LookTarget = value;
			}
		}

		public void AddTPCEvent(TPCEvent tpcEvent)
		{
			foreach (TPCActionHandlerAbstract handler in _handlers)
			{
				handler.AddTPCEvent (tpcEvent);
			}
		}

		public void AddTPCAction (TPCAbstractAction action)
		{
			TPCActionUserHandlerAbstract handler = null;
			// Created here if needed, so handlers share one data object whether this call or Awake
			// runs first.
			if (_data == null)
				_data = new UserControllerData (transform);
			switch (action.ActionType)
			{
			case TPCActionTypes.move:
				{
					handler = new TPCActionHandlerMove (action, _data);
					break;
				}
			case TPCActionTypes.inputJump:
				{
					handler = new TPCActionHandlerButtonDown (action, _data, "Jump");
					break;
				}
			case TPCActionTypes.getAvalibleInteractions:
				{
					handler = new TPCActionHandlerInteractions (action, _data, "Fire3");
					break;
				}
			case TPCActionTypes.getVisibleItems:
				{
					handler = new TPCActionHandlerGetVisibleItems (action, _data);
					break;
				}
			}
			if (handler != null)
			{
				// One handler per action type: a second action of a type already held makes
				// Dictionary.Add throw.
				_actionHandlers.Add (action.ActionType, handler);
				_handlers = new TPCActionHandlerAbstract [_actionHandlers.Count];
				_actionHandlers.Values.CopyTo (_handlers, 0);
			}
		}
		public void RemoveTPCAction (TPCAbstractAction action)
		{
			// Removal goes by type, so it drops whichever handler holds that type.
			_actionHandlers.Remove (action.ActionType);
			_handlers = new TPCActionHandlerAbstract [_actionHandlers.Count];
			_actionHandlers.Values.CopyTo (_handlers, 0);
		}

		// Use this for initialization
		void Awake ()
		{
			// Actions may be added before Awake, so an existing array and data are kept.
			if (_handlers == null)
			{
				_handlers = new TPCActionHandlerAbstract[0];
			}
			if (_data == null)
				_data = new UserControllerData (transform);
			gameObject.AddComponent<TPCStaticActionListner> ();
		}
		void OnEnable()
		{
			GetComponent<TPCController>().AddHandler (this);	
		}
		void OnDisable()
		{
			GetComponent<TPCController>().RemoveHandler (this);
		}
		// Update is called once per frame
		void Update ()
		{
			foreach (TPCActionHandlerAbstract handler in _handlers)
			{
				handler.Update (Time.deltaTime);
			}
		}
	}
}
