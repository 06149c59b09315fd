/*
 * Receives damage for a character. Damage runs the value through every active BlockInteraction of
 * the linked InteractiveObject and, if anything above zero is left, starts the damage-receive
 * action with it. On enable the hit box registers with TPCController, which hands it actions, and
 * with VisibleMeneger as a visible item.
 */
using UnityEngine;
using TPC_Controller;
using TPC_Controller.PelveDor;

namespace TPC_Controller
{
	public class HitBox : MonoBehaviour, IDamagebleItem, ITPCActionsHandler, IVisibleItem
	{
		private TPCAbstractAction _damageAction;
		private InteractiveObject _interObject;

		public void Damage(InteractiveObject source, float value, Vector3 vector)
		{
			// Blocks apply in turn, each one getting the previous result; SetInteractiveObject
			// must have been called first.
			foreach (Interaction item in _interObject.ActiveInteractions)
			{
				if (item is BlockInteraction)
				{
					value = (item as BlockInteraction).RecalculateDamag (value, vector);
				}
			}
			if (value > 0 && _damageAction != null)
			{
				_damageAction.StartAction (new DamageParameters(source, value, vector));
			}
		}

		public void AddTPCEvent (TPCEvent tpcEvent)
		{
		}
		public void AddTPCAction (TPCAbstractAction action)
		{
			if (action.ActionType == TPCActionTypes.damageRecive)
			{
				_damageAction = action;
			}
		}
		public void RemoveTPCAction (TPCAbstractAction action)
		{
			if (_damageAction == action)
			{
				_damageAction = null;
			}
		}

		#region IVisibleItem implementation
		public Vector3 GetPosition ()
		{
			// One unit along the transform's up axis from its origin.
			return transform.position + transform.up;
		}
		public float GetRadius ()
		{
			return 0.7f;
		}
		public Transform GetTransform()
		{
			return transform;
		}
		#endregion

		void OnEnable()
		{
			GetComponent<TPCController>().AddHandler (this);	
			VisibleMeneger.AddItem (this);
		}
		void OnDisable()
		{
			GetComponent<TPCController>().RemoveHandler (this);	
			VisibleMeneger.RemoveItem (this);
		}

		public InteractiveObject GetInteractiveObject ()
		{
			return _interObject;
		}

		public void SetInteractiveObject (InteractiveObject interObject)
		{
			_interObject = interObject;
		}
	}
}
