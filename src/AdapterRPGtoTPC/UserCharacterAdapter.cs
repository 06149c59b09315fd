/*
 * Chooses a look target for a user-controlled character. AddTPCEvent stores the latest visible
 * items, and AddTPCAction tracks attack actions. Each physics step, CheckLookTarget first drops
 * the current target when no attack action exists, or when the target is over 8 units away,
 * unregistered, not a human, or dead. It then picks the first visible living human of another
 * fraction within 4 units.
 */
using UnityEngine;
using System.Collections.Generic;

using TPC_Controller;

using DZ_RPG_Engine;

namespace AdapterRPGtoTPC
{
    public class UserCharacterAdapter : MonoBehaviour, ITPCActionsHandler
    {
        private HumanCharacter _humanRPGObject = null;
        private UserController _userController = null;
        /// <summary>
        /// Starts empty so the scan works before any event; each visibleItems event replaces the
        /// whole array.
        /// </summary>
        private IVisibleItem[] _visibleItems = new IVisibleItem[0];
        private List<TPCAbstractAction> _attackActions = new List<TPCAbstractAction>();

        void Start()
        {
            RPGGameObject rpgObject;
            // The result is ignored: an unregistered transform leaves the character null.
            RPGGOTransformsManager.TryGetRPGGO(transform, out rpgObject);
            _humanRPGObject = rpgObject as HumanCharacter;
            _userController = GetComponent<UserController>();
        }

        private void OnEnable()
        {
            this.GetComponent<TPCController>().AddHandler(this);
        }

        private void OnDisable()
        {
            this.GetComponent<TPCController>().RemoveHandler(this);
        }

        private void FixedUpdate()
        {
            CheckLookTarget();
        }

        private void CheckLookTarget()
        {
            if (_userController == null)
                return;
            if (_attackActions.Count == 0)
            {
                _userController.LookTarget = null;
                return;
            }
            // Keeping a target is not final: control falls through to the scan below, which can
            // switch to the first qualifying item within 4 units.
            if (_userController.LookTarget != null)
            {
                // The release distance of 8 exceeds the pick distance of 4, so a target picked at
                // 3 units stays until it passes 8.
                if (Vector3.Distance(transform.position, _userController.LookTarget.position) > 8)
                {
                    _userController.LookTarget = null;
                    return;
                }
                else
                {
                    RPGGameObject rpgGO;
                    if (RPGGOTransformsManager.TryGetRPGGO( _userController.LookTarget, out rpgGO))
                    {
                        if (!(rpgGO is HumanCharacter) || (rpgGO as HumanCharacter).CurrentHealth <= 0)
                        {
                            _userController.LookTarget = null;
                            return;
                        }
                    }
                    else
                    {
                        _userController.LookTarget = null;
                        return;
                    }
                }
            }

            foreach (IVisibleItem item in _visibleItems)
            {
                // Only items within 4 units are candidates.
                if (Vector3.Distance(transform.position, item.GetPosition()) > 4)
                    continue;

                RPGGameObject rpgGO;
                if (RPGGOTransformsManager.TryGetRPGGO(item.GetTransform(), out rpgGO))
                {
                    // A living human of another faction, as the retention rule keeps.
                    if (rpgGO is HumanCharacter &&
                        _humanRPGObject.FractionMask != (rpgGO as HumanCharacter).FractionMask &&
                        (rpgGO as HumanCharacter).CurrentHealth > 0)
                    {
                        _userController.LookTarget = item.GetTransform();
                        return;
                    }
                }
            }
            return;
        }

        public void AddTPCEvent(TPCEvent tpcEvent)
        {
            // Events are ignored until Start has found the UserController.
            if (_userController == null)
                return;
            if (tpcEvent.EventType == TPCEventTypes.visibleItems)
                _visibleItems = tpcEvent.Value as IVisibleItem[];
        }

        public void AddTPCAction(TPCAbstractAction action)
        {
            // Duplicates are kept; RemoveTPCAction removes one occurrence per call.
            if (action.ActionType == TPCActionTypes.attack)
                _attackActions.Add(action);
            if (action.ActionType == TPCActionTypes.damageRecive)
            {
            }
        }

        public void RemoveTPCAction(TPCAbstractAction action)
        {
            if (action.ActionType == TPCActionTypes.attack)
                _attackActions.Remove(action);
        }
    }
}
