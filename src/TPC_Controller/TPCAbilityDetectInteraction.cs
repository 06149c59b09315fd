/*
 * Always active at condition 1. On start it publishes three actions that answer with events:
 * visible items around the character, the character's active interactions, and all possible
 * interactions for itself and a given set of objects. Results go out through AddTPCEvent to
 * whatever event delegate the owning ability tree has set.
 */
using TPC_Controller.PelveDor;
using System.Collections.Generic;
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityDetectInteraction : TPCAbstractAbility
    {
        public TPCAbilityDetectInteraction(DataTPC data) : base(data) {}
        protected override void Start()
        {
            AddTPCAction(new TPCActionGetAvalibleInteractions(GetInteractions));
            AddTPCAction(new TPCActionOnStartUniversal(GetVisibleItems, TPCActionTypes.getVisibleItems));
            AddTPCAction(new TPCActionOnStartUniversal(GetActiveInteractions, TPCActionTypes.getActiveInteractions));
        }

        private void GetVisibleItems()
        {
            // The query starts one unit above the position, along the character's up, and looks
            // along its forward.
            AddTPCEvent(new TPCEvent(TPCEventTypes.visibleItems, VisibleMeneger.GetVisibleItems(
                _tpcData.TransformTPC.position + _tpcData.TransformTPC.up,
                _tpcData.TransformTPC.forward, 15, 60, 2)));
        }
        private void GetActiveInteractions()
        {
            AddTPCEvent(new TPCEvent(TPCEventTypes.activeInteractions, _tpcData.HumanInteractiveObject.ActiveInteractions));
        }
        /// <summary>
        /// Interactions with no object, queried by passing null, come first, then those for each
        /// given object in array order; duplicates are kept.
        /// </summary>
        private void GetInteractions(InteractiveObject[] intrObjs)
        {
            List<Interaction> lst = new List<Interaction>();
            foreach (var i in _tpcData.HumanInteractiveObject.GetPosibleInteractions(null)) lst.Add(i);
            foreach (var ivis in intrObjs)
            {
                foreach (var i in _tpcData.HumanInteractiveObject.GetPosibleInteractions(ivis)) lst.Add(i);
            }
            AddTPCEvent(new TPCEvent(TPCEventTypes.avalibleInteractions, lst.ToArray()));
        }
        /// <summary>
        /// Fills the caller's list in place instead of raising an event, querying the visible items
        /// itself with the same parameters as GetVisibleItems.
        /// </summary>
        private void GetAvalibleInteractions(List<Interaction> interactions)
        {
            interactions.Clear();
            foreach (var i in _tpcData.HumanInteractiveObject.GetPosibleInteractions(null)) interactions.Add(i);
            foreach (var ivis in VisibleMeneger.GetVisibleItems(
                _tpcData.TransformTPC.position + _tpcData.TransformTPC.up, 
                _tpcData.TransformTPC.forward, 15, 60, 2))
            {
                
                foreach(var i in _tpcData.HumanInteractiveObject.GetPosibleInteractions(ivis.GetInteractiveObject()))
                {
                    interactions.Add(i);
                }
            }

            

        }

        public override int Codition() { return 1; }
    }
}
