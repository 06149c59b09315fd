/*
 * Runs the character through an ability object obtained from an AbilityInicializer and passes
 * physics and animator callbacks to it. The ability reports actions and events through delegates.
 * The controller keeps the list of offered actions and forwards every addition, removal and event
 * to each registered handler.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TPC_Controller
{
    public class TPCController : MonoBehaviour
    {
        TPCAbstractAbility _currentState;
        List<ITPCActionsHandler> _handlers = new List<ITPCActionsHandler>();
        List<TPCAbstractAction> _actions = new List<TPCAbstractAction>();
        /// <summary>
        /// A handler added later still gets the actions offered so far.
        /// </summary>
        public void AddHandler(ITPCActionsHandler handler)
        {
            _handlers.Add(handler);
            // Iterates a copy, so handler code that changes the action list does not break the
            // loop.
            foreach (var anAction in _actions.ToArray())
            {
                handler.AddTPCAction(anAction);
            }
        }

        public void RemoveHandler(ITPCActionsHandler handler)
        {
            _handlers.Remove(handler);
        }
        void Start()
        {
            // An AbilityInicializer must exist on this object or on a child.
            SwitchState(GetComponentInChildren<AbilityInicializer>().Init(transform));
        }

        void SwitchState(TPCAbstractAbility newState)
        {
            _currentState = newState;
            // The delegates are set before OnStart so that actions offered during OnStart already
            // reach handlers.
            _currentState.OnActionAddedDelegate = AddTPCAction;
            _currentState.OnActionRemovedDelegate = RemoveTPCAction;
            _currentState.OnEventDelegate = AddTPCEvent;
            _currentState.OnStart();
        }

        /// <summary>
        /// Events are passed through and not stored, so a handler added later does not receive
        /// earlier events.
        /// </summary>
        void AddTPCEvent(TPCEvent tpcEvent)
        {
            foreach(var anHandler in _handlers)
            {
                anHandler.AddTPCEvent(tpcEvent);
            }
        }
        void AddTPCAction(TPCAbstractAction action)
        {
            _actions.Add(action);
            foreach(var anHandler in _handlers)
            {
                anHandler.AddTPCAction(action);
            }
        }
        void RemoveTPCAction(TPCAbstractAction action)
        {
            _actions.Remove(action);
            foreach(var anHandler in _handlers)
            {
                anHandler.RemoveTPCAction(action);
            }
        }
        void FixedUpdate()
        {
            _currentState.OnFixedUpdate(Time.fixedDeltaTime);
        }

        void OnAnimatorMove()
        {
            _currentState.OnAnimatorMove(Time.fixedDeltaTime);
        }
    }
}
