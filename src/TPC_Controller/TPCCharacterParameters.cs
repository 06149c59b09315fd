/*
 * Tracks a character's health and kills it. While enabled it registers with the sibling
 * TPCController as an action handler, keeps the first ragdollToDead action offered, and subtracts
 * damage event values from health. When health reaches zero or less with that action held, it
 * starts the action and destroys the whole root object after five seconds.
 */
using System;
using UnityEngine;

namespace TPC_Controller
{
    public class TPCCharacterParameters : MonoBehaviour, ITPCActionsHandler
    {
        [SerializeField]
        private float _currentHealth = 10;
        private TPCAbstractAction _ragdolToDeadAction;

		public float CurrentHealth
        {
            get
            {
                return _currentHealth;
            }
            set
            {
                _currentHealth = value;
                // The check runs on every set at or below zero, not only when health crosses zero;
                // without a stored action nothing happens.
                if(_currentHealth <= 0)
                    if (_ragdolToDeadAction != null)
                    {
                        Debug.Log("Death!!!!");
                        _ragdolToDeadAction.StartAction();
                        Destroy(transform.root.gameObject, 5);
                    }
                        
            }
        }

		void OnEnable()
		{
			GetComponent<TPCController>().AddHandler(this);
		}
		void OnDisable()
		{
			GetComponent<TPCController>().RemoveHandler(this);
		}

		/// <summary>
		/// Handles events.
		/// </summary>
		/// <param name="tpcEvent">Event.</param>
		public void AddTPCEvent(TPCEvent tpcEvent){
			if(tpcEvent.EventType == TPCEventTypes.damageRecive){
				// The event value must be a boxed float, or the cast throws.
				OnDamage((float)tpcEvent.Value);
			}
		}

		/// <summary>
		/// Add handler for actions
		/// </summary>
		public void AddTPCAction(TPCAbstractAction action)
		{
			// Keeps only the first ragdollToDead action; later ones are ignored until that one is
			// removed.
			if (_ragdolToDeadAction == null)
				if (action.ActionType == TPCActionTypes.ragdollToDead)
					_ragdolToDeadAction = action;
        }

		/// <summary>
		/// Actons removed.
		/// </summary>
		/// <param name="action">Action.</param>
		public void RemoveTPCAction(TPCAbstractAction action){
			if (_ragdolToDeadAction == action)
				_ragdolToDeadAction = null;
		}

		/// <summary>
		/// Damage event
		/// </summary>
		/// <param name="value">Value.</param>
		private void OnDamage(float value)
		{
			CurrentHealth -= value;
		}
    }
}
