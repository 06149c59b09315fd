/*
 * Drives a computer-controlled character through a small state machine layered on AIController,
 * which runs one active job at a time. TPCController feeds this component actions and events
 * through the ITPCActionsHandler methods. It keeps the move and visibility actions it is given and
 * uses them from FixedUpdate. While no job runs, FixedUpdate checks the right hand and chooses
 * FindEnemies or FindWeapons. visibleItems events then turn a free one-handed weapon into a take
 * job, or a living human of another fraction into an attack job. It relies on the HumanCharacter
 * that HumanAdapter registers for this transform before adding this component.
 */
using UnityEngine;

using TPC_Controller;
using TPC_Controller.AI;

using DZ_RPG_Engine;

namespace AdapterRPGtoTPC
{
    public class AICharacterAdapter : MonoBehaviour, ITPCActionsHandler
    {
        /// <summary>
        /// Looked up in Start from the transform registry; its carried objects and FractionMask
        /// drive the weapon check and the enemy test.
        /// </summary>
        private HumanCharacter _humanRPGObject = null;
        private AIController _aiController;

        /// <summary>
        /// Optional object to pick up at start; when set, Start queues a take job for it, so the
        /// state machine waits until that job ends.
        /// </summary>
        [SerializeField]
        private Transform _obj;


        /// <summary>
        /// Set and cleared only through AddTPCAction and RemoveTPCAction, so each may be null and
        /// is checked before use.
        /// </summary>
        private TPCActionMoveInput _moveAction;
        private TPCActionOnStartUniversal _getVisibleAction;
        private TPCActionOnStartUniversal _getActiveInteractionAction;


        /// <summary>
        /// Starting state; the first idle FixedUpdate decides from the right hand which search to
        /// begin.
        /// </summary>
        private AIState _currentState = AIState.CheckWeapon;

        private void Start ()
        {
            // The cast gives null when the registered object is not a HumanCharacter.
            _humanRPGObject = RPGGOTransformsManager.GetRPGGO(this.transform) as HumanCharacter;
            _aiController = GetComponent<AIController>();
            if(_obj != null)
            {
                IVisibleItem visibleTarget = _obj.GetComponent<IVisibleItem>();
                TakeObjectAIJob job = new TakeObjectAIJob();
                job.ObjectForTake = visibleTarget.GetInteractiveObject();
                _aiController.ActiveJob = job;
            }
        }

        private void OnEnable()
        {
            this.GetComponent<TPCController>().AddHandler(this);
        }

        private void OnDisable()
        {
            this.GetComponent<TPCController>().RemoveHandler(this);
        }

        /// <summary>
        /// With a job active, only the FindEnemies state acts: it asks for visible items each step.
        /// AddTPCEvent handles visibleItems events in that state by replacing the job with an
        /// attack.
        /// </summary>
        private void FixedUpdate()
        {
            if(_aiController.ActiveJob != null)
            {
                if (_currentState == AIState.FindEnemies &&
                    _getVisibleAction != null)
                    _getVisibleAction.StartAction(null);
                return;
            }

            // do smth if active job == null 
            switch (_currentState)
            {
                case AIState.CheckWeapon:
                    // Only an object carried inRightHand counts as armed; for example, an object
                    // on the left belt alone sends the AI to FindWeapons.
                    bool isInHand = false;
                    foreach (CarredObject obj in _humanRPGObject.ClosedOnHuman.AllCarringObjects)
                        if (obj.UsedClosingType == CarringType.inRightHand)
                        {
                            isInHand = true;
                            break;
                        }
                    if (isInHand)
                        _currentState = AIState.FindEnemies;
                    else
                        _currentState = AIState.FindWeapons;
                    break;
                // Only asks for visible items; turning and the pick-up choice happen in
                // AddTPCEvent.
                case AIState.FindWeapons:
                    if (_getVisibleAction != null)
                        _getVisibleAction.StartAction(null);
                    break;
                // Armed and idle: queue a move to the world origin, so the following steps take
                // the job-active branch and keep scanning for enemies.
                case AIState.FindEnemies:
                    MoveToPointAIJob job = new MoveToPointAIJob();
                    job.Point = Vector3.zero;
                    _aiController.ActiveJob = job;
                    break;
            }
        }

        /// <summary>
        /// Mirrors FixedUpdate by first branching on whether a job is running, then on the current
        /// state.
        /// </summary>
        public void AddTPCEvent(TPCEvent tpcEvent)
        {
            if (_aiController.ActiveJob != null)
            {
                if (_currentState == AIState.FindEnemies &&
                    tpcEvent.EventType == TPCEventTypes.visibleItems)
                {
                    // The first living human with a different FractionMask ends the loop, so at
                    // most one attack job is made per event, aimed at the earliest match in array
                    // order.
                    foreach (IVisibleItem item in (IVisibleItem[])tpcEvent.Value)
                    {
                        RPGGameObject viewedObject = RPGGOTransformsManager.GetRPGGO(item.GetTransform());
                        if (viewedObject is HumanCharacter && (viewedObject as HumanCharacter).FractionMask != this._humanRPGObject.FractionMask &&
                            (viewedObject as HumanCharacter).CurrentHealth > 0)
                        {
                            // An attack already running on this target goes on.
                            if (_aiController.ActiveJob is AttackAIJob && (_aiController.ActiveJob as AttackAIJob).Target == item.GetTransform())
                                break;
                            AttackAIJob attackJob = new AttackAIJob();
                            attackJob.Target = item.GetTransform();
                            _aiController.ActiveJob = attackJob;
                            break;
                        }
                    }
                }
                return;
            }
            //do smth when active job == null
            switch (_currentState)
            {
                case AIState.FindWeapons:
                    // The first free (CarredBy null) one-handed weapon in the array becomes a take
                    // job. The state returns to CheckWeapon so the hand is checked again once the
                    // job is over, and turning stops.
                    if (tpcEvent.EventType == TPCEventTypes.visibleItems)
                    {
                        foreach (IVisibleItem item in (IVisibleItem[])tpcEvent.Value)
                        {
                            RPGGameObject viewedObject = RPGGOTransformsManager.GetRPGGO(item.GetTransform());

                            if (viewedObject is Weapon && viewedObject.CarredBy == null && (viewedObject as Weapon).Weapon_Type == WeaponType.oneHand)
                            {
                                TakeObjectAIJob job = new TakeObjectAIJob();
                                job.ObjectForTake = item.GetInteractiveObject();
                                _aiController.ActiveJob = job;
                                _currentState = AIState.CheckWeapon;

                                if (_moveAction != null)
                                    _moveAction.TurnAxis = 0;
                                break;
                            }
                        }
                    }

                    // Runs for any event in this state, not only visibleItems: with no job found,
                    // TurnAxis 1 spins the character to bring new items into view; once a job
                    // exists, turning stops.
                    if(_moveAction != null)
                    {
                        if (_aiController.ActiveJob == null)
                            _moveAction.TurnAxis = 1;
                        else
                            _moveAction.TurnAxis = 0;
                    }
                    break;
                case AIState.FindEnemies:
                    // Same enemy test as the job-active branch, without the same-target check
                    // because no job is running.
                    if (tpcEvent.EventType == TPCEventTypes.visibleItems)
                    {
                        foreach (IVisibleItem item in (IVisibleItem[])tpcEvent.Value)
                        {
                            RPGGameObject viewedObject = RPGGOTransformsManager.GetRPGGO(item.GetTransform());
                            if (viewedObject is HumanCharacter && (viewedObject as HumanCharacter).FractionMask != this._humanRPGObject.FractionMask &&
                                (viewedObject as HumanCharacter).CurrentHealth > 0)
                            {
                                AttackAIJob attackJob = new AttackAIJob();
                                attackJob.Target = item.GetTransform();
                                _aiController.ActiveJob = attackJob;
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps the latest action of each of the three types and ignores other types; each 'as'
        /// cast gives null if the action is not of the expected class.
        /// </summary>
        public void AddTPCAction(TPCAbstractAction action)
        {
            if (action.ActionType == TPCActionTypes.getVisibleItems)
                _getVisibleAction = action as TPCActionOnStartUniversal;
            if (action.ActionType == TPCActionTypes.getActiveInteractions)
                _getActiveInteractionAction = action as TPCActionOnStartUniversal;
            if (action.ActionType == TPCActionTypes.move)
                _moveAction = action as TPCActionMoveInput;
        }

        /// <summary>
        /// Matches by reference, so removing an action that is not stored leaves every field
        /// unchanged.
        /// </summary>
        public void RemoveTPCAction(TPCAbstractAction action)
        {
            if (action == _moveAction)
                _moveAction = null;
            if (action == _getVisibleAction)
                _getVisibleAction = null;
            if (action == _getActiveInteractionAction)
                _getActiveInteractionAction = null;    
        }

        private enum AIState
        {
            CheckWeapon,
            FindWeapons,

            FindEnemies = 5
        }

        private abstract class JobNode
        {
            private AbstractAIJob _job;

            private JobNode _jobAfterComplite;
            private JobNode _jobAfterFailed;
        }
    }
}
