/*
 * An AI component that plugs into the TPCController on the same object as an actions handler:
 * OnEnable registers it and OnDisable unregisters it. Actions reported through AddTPCAction are
 * collected in the shared AiControllerData and forwarded to whichever job is active, and events go
 * to the job and to every handler. Each fixed step it updates the job and the handlers. It then
 * either picks the first visible Human other than itself as the attack target or, once a target is
 * set, refreshes the local vector and direction to it. A repeating timer redraws the strafe phase
 * every three seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TPC_Controller.PelveDor;

namespace TPC_Controller.AI
{
    public class AIController : MonoBehaviour, ITPCActionsHandler
    {
        private AbstractAIJob _activeJob;

        private AiControllerData _data;
        private TPCActionHandlerAbstract[] _handlers;
        private Dictionary<TPCActionTypes, TPCActionHandlerAbstract> _actionHandlers = new Dictionary<TPCActionTypes, TPCActionHandlerAbstract>();

        /// <summary>
        /// Assigning a job breaks the previous one and subscribes to its completion so the field
        /// clears itself. It then starts the new job and replays every action collected so far into
        /// it. _data must already exist, created by Awake or AddTPCAction, or the loop throws.
        /// </summary>
        public AbstractAIJob ActiveJob
        {
            get
            {
                return _activeJob;
            }
            set
            {
                if (_activeJob != null) _activeJob.Break();
                _activeJob = value;
                if (_activeJob != null)
                {
                    _activeJob.OnJobComplite += OnJobCompleted;
                    _activeJob.Start(this);
                    // A job that broke in Start is already cleared and gets no actions.
                    foreach (TPCAbstractAction action in _data.AvalibleActions)
                    {
                        if (_activeJob != null) _activeJob.AddTPCAction(action);
                    }
                }

            }
        }
        /// <summary>
        /// Unsubscribes before clearing, so a later completion event from the same job cannot clear
        /// a newer job.
        /// </summary>
        private void OnJobCompleted(bool result)
        {
            _activeJob.OnJobComplite -= OnJobCompleted;
            _activeJob = null;
        }

        /// <summary>
        /// The active job gets the event first, then each handler in _handlers, which is created in
        /// Awake.
        /// </summary>
        public void AddTPCEvent(TPCEvent tpcEvent)
        {

            if (_activeJob != null)
                _activeJob.AddTPCEvent(tpcEvent);
            foreach (TPCActionHandlerAbstract h in _handlers) h.AddTPCEvent(tpcEvent);
        }
        /// <summary>
        /// The action is stored in _data even when no job is running, so a job assigned later still
        /// receives it through the ActiveJob setter. _data is created here if the action arrives
        /// before Awake.
        /// </summary>
        public void AddTPCAction(TPCAbstractAction action)
        {
            if (_activeJob != null) _activeJob.AddTPCAction(action);
            if (_data == null) _data = new AiControllerData(transform);
            _data.AvalibleActions.Add(action);
            TPCActionHandlerAbstract h = null;
            if (h != null)
            {
                _actionHandlers.Add(action.ActionType, h);
                _handlers = new TPCActionHandlerAbstract[_actionHandlers.Count];
                _actionHandlers.Values.CopyTo(_handlers, 0);
            }
        }

        /// <summary>
        /// Rebuilds _handlers from the map's values after removal, so FixedUpdate and AddTPCEvent
        /// iterate a current array. _data must already exist.
        /// </summary>
        public void RemoveTPCAction(TPCAbstractAction action)
        {
            if (_activeJob != null) _activeJob.RemoveTPCAction(action);
            _data.AvalibleActions.Remove(action);
            _actionHandlers.Remove(action.ActionType);
            _handlers = new TPCActionHandlerAbstract[_actionHandlers.Count];
            _actionHandlers.Values.CopyTo(_handlers, 0);

        }
        /// <summary>
        /// Each object is created only if AddTPCAction has not already done so.
        /// </summary>
        void Awake()
        {
            if(_handlers==null)
            {
                _handlers = new TPCActionHandlerAbstract[0];
            }

            if (_data == null)
            {
                _data = new AiControllerData(transform);
            }

            InvokeRepeating("ChangeStrafe", 3.0f, 3.0f);
        }
        private void OnEnable()
        {
            gameObject.GetComponent<TPCController>().AddHandler(this);
        }
        private void OnDisable()
        {
            gameObject.GetComponent<TPCController>().RemoveHandler(this);
        }

        /// <summary>
        /// Two independent draws: above 0.5 on the first gives 0 (about half the time); otherwise a
        /// second draw picks 1 or -1, each about a quarter of the time.
        /// </summary>
        private void ChangeStrafe()
        {

            if (UnityEngine.Random.value > 0.5f)
                _data.strafePhase= 0.0f;
            else if (UnityEngine.Random.value > 0.5f)
                _data.strafePhase= 1.0f;
            else
                _data.strafePhase= -1.0f;
        }
        void FixedUpdate()
        {
            if(_activeJob!=null)
            {
                _activeJob.Update(Time.fixedDeltaTime);
            }
            foreach(TPCActionHandlerAbstract h in _handlers)              h.Update(Time.fixedDeltaTime);
            // With no target, scans visible items in order and takes the first Human whose
            // transform is not this one. It returns at once, so the vector to the target is first
            // computed on the next step.
            if (_data.attackTarget == null)
            {
                foreach (var vi in _data.VisibleItems) 
                {
                    if (vi.GetInteractiveObject() is Human)
                    {
                        Transform obj = vi.GetInteractiveObject().ObjTransform;
                        if (obj != transform)
                        {
                            _data.attackTarget = obj;
                            return;
                        }
                    }
                    else if(vi.GetInteractiveObject() is TakebleObject)
                    {

                    }
                }
            }
            else
            {
                // Target position in this object's local space, so z is ahead and x is sideways;
                // normalTo holds its unit direction.
                _data.vectorToTarget = this.transform.InverseTransformPoint(_data.attackTarget.position);
                _data.normalToTarget = _data.vectorToTarget.normalized;
            }
        }
    }
}
