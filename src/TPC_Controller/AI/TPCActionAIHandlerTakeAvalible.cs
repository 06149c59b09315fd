/*
 * Each update, it gathers the interactive object of every item in Data.VisibleItems and passes
 * them as one array to its action. On an avalibleInteractions event it starts each offered
 * TakeInteraction and ignores the other interactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TPC_Controller.AI
{
    public class TPCActionAIHandlerTakeAvalible : TPCActionAIHandlerAbstract
    {
        public TPCActionAIHandlerTakeAvalible(TPCAbstractAction action, AiControllerData data)
            : base(action, data) { } 

        /// <summary>
        /// There is no attack target check here, so Data.VisibleItems must already be set, as the
        /// visibleItems handlers do.
        /// </summary>
        public override void Update(float deltaTime) {
            var intObjs = new List<PelveDor.InteractiveObject>();
            foreach (IVisibleItem item in Data.VisibleItems) {
                intObjs.Add(item.GetInteractiveObject());
            }
            Action.StartAction(intObjs.ToArray());
        }

        public override void AddTPCEvent(TPCEvent tpcEvent) {
            if (tpcEvent.EventType == TPCEventTypes.avalibleInteractions) {
                foreach(PelveDor.Interaction interaction in (tpcEvent.Value as PelveDor.Interaction[])) {
                    if (interaction is PelveDor.TakeInteraction) {
                        interaction.Start();
                    }
                }
            }
        }
    }
}
