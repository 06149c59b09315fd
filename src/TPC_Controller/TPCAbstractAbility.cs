/*
 * Base of a tree of abilities that all share one DataTPC. Each fixed step a parent checks every
 * sub-ability's Codition, starts those that turn positive, exits those that fall to zero or below,
 * and steps the active ones before its own FixedUpdate. Animator moves go to the active
 * sub-abilities, then to itself. Delegates assigned to a parent are pushed down its sub-abilities,
 * so actions and events published anywhere below reach the same listeners. Actions published while
 * active are retracted when the ability exits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbstractAbility
    {
        public delegate void TPCEventDelegate(TPCEvent tpcEvent);
        public delegate void TPCActionDelegate(TPCAbstractAction action);

        protected DataTPC _tpcData;
        /// <summary>
        /// The subset of _subAbilitys currently started, in order of activation.
        /// </summary>
        private List<TPCAbstractAbility> _activeSubAbilitys = new List<TPCAbstractAbility>();
        private List<TPCAbstractAbility> _subAbilitys = new List<TPCAbstractAbility>();
        private TPCEventDelegate onEventDelegate;
        private TPCActionDelegate onActionAddedDelegate;
        private TPCActionDelegate onActionRemovedDelegate;
        /// <summary>
        /// Actions this ability has published and not yet retracted; emptied on exit.
        /// </summary>
        protected List<TPCAbstractAction> _avalibleActions = new List<TPCAbstractAction>();


        public TPCAbstractAbility(DataTPC data)
        {
            _tpcData = data;
        }
        

        /// <summary>
        /// The new child receives the current action delegates, passed on to its own children, but
        /// not the event delegate, so OnEventDelegate must be set after children are added for
        /// their events to be delivered.
        /// </summary>
        public void AddSubAbility(TPCAbstractAbility ability)
        {
            _subAbilitys.Add(ability);
            ability.OnActionAddedDelegate = OnActionAddedDelegate;
            ability.OnActionRemovedDelegate = OnActionRemovedDelegate;

        }

        public TPCEventDelegate OnEventDelegate
        {
            get { return onEventDelegate; }
            set
            {

                onEventDelegate = value;
                // Each child's setter forwards to its own children, so one assignment reaches the
                // whole subtree.
                foreach(var i in _subAbilitys)
                {
                    i.OnEventDelegate = onEventDelegate;
                }

            }
        }
        public TPCActionDelegate OnActionAddedDelegate
        {
            get { return onActionAddedDelegate; }
            set
            {
                onActionAddedDelegate = value;
                foreach (var i in _subAbilitys)
                {
                    i.OnActionAddedDelegate = onActionAddedDelegate;
                }
            }
        }

        public TPCActionDelegate OnActionRemovedDelegate
        {
            get { return onActionRemovedDelegate; }
            set
            {
                onActionRemovedDelegate = value;
                foreach (var i in _subAbilitys)
                {
                    i.OnActionRemovedDelegate = onActionRemovedDelegate;
                }
            }
        }
        protected void AddTPCEvent(TPCEvent tpcEvent)
        {
            if (onEventDelegate != null)
                onEventDelegate(tpcEvent);
        }

        /// <summary>
        /// The action is recorded before notifying, so it is tracked and later retracted even if no
        /// listener was attached when it was published.
        /// </summary>
        protected void AddTPCAction(TPCAbstractAction action)
        {
            _avalibleActions.Add(action);
            if (onActionAddedDelegate != null)
                onActionAddedDelegate.Invoke(action);
        }

        protected void RemoveTPCAction(TPCAbstractAction action)
        {
            _avalibleActions.Remove(action);
            if (onActionRemovedDelegate != null)
                onActionRemovedDelegate.Invoke(action);
        }


        /// <summary>
        /// Return more then zero if ability able to activate 
        /// cods:
        /// 0 - insufficient conditions
        /// 1-5   - uderProject
        /// 5-10  - low
        /// 10-15 - medium
        /// 15-20 - high
        /// 20-... - maximum
        /// 
        /// </summary>
        /// <returns></returns>
        public virtual int Codition() { return 0; }

        public void OnStart()
        {
            Start();
        }
        protected virtual void Start() { }

        /// <summary>
        /// Active children exit first, so the deepest abilities exit before their parents. Each
        /// published action is then retracted through RemoveTPCAction so listeners are notified,
        /// always taking index 0 so the list is not changed while being iterated. The subclass Exit
        /// runs last.
        /// </summary>
        public void OnExit()
        {
            

            foreach (TPCAbstractAbility sub in _activeSubAbilitys)
            {
                sub.OnExit();
            }
            _activeSubAbilitys.Clear();

            while (_avalibleActions.Count > 0)
            {
                RemoveTPCAction(_avalibleActions[0]);
            }
            _avalibleActions.Clear();


            Exit();
        }
        protected virtual void Exit() {   }


        /// <summary>
        /// Only whether Codition is above zero matters here; its size is not compared between
        /// children. A starting child runs its Start before its first OnFixedUpdate in the same
        /// step, and all children are stepped before this ability's own FixedUpdate.
        /// </summary>
        public void OnFixedUpdate(float deltaTime)
        {
            foreach(TPCAbstractAbility sub in _subAbilitys)
            {
                if (sub.Codition()>0 && (_activeSubAbilitys.Contains(sub)==false))
                {
                    sub.OnStart();
                    _activeSubAbilitys.Add(sub);
                }
                if (sub.Codition() <=0 && _activeSubAbilitys.Contains(sub) == true)
                {
                    sub.OnExit();
                    _activeSubAbilitys.Remove(sub);
                }
            }
            foreach (TPCAbstractAbility sub in _activeSubAbilitys)
            {
                sub.OnFixedUpdate(deltaTime);
            }

            FixedUpdate(deltaTime);
        }
        /// <summary>
        /// Same order as the fixed step: active children first, then this ability.
        /// </summary>
        public void OnAnimatorMove(float deltaTime)
        {
            foreach (TPCAbstractAbility sub in _activeSubAbilitys)
            {
                sub.OnAnimatorMove(deltaTime);
            }
            AnimatorMove(deltaTime);
        }

        protected virtual void FixedUpdate(float deltaTime) { }
        protected virtual void AnimatorMove(float deltaTime) { }
    }
}
