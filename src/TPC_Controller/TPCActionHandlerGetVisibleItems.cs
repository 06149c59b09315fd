/*
 * Starts its action on every update, with no timer unlike the AI version. It stores items from
 * visibleItems events in the user controller data.
 */
using System;

namespace TPC_Controller
{
    public class TPCActionHandlerGetVisibleItems : TPCActionUserHandlerAbstract
    {
        
        public TPCActionHandlerGetVisibleItems(TPCAbstractAction action, UserControllerData data) 
            : base(action, data){ } 

        public override void Update(float deltaTime) {
            Action.StartAction();
        }

        public override void AddTPCEvent(TPCEvent tpcEvent) {
            if (tpcEvent.EventType == TPCEventTypes.visibleItems) {
                // A Value of another type is stored as null by the as cast.
                Data.VisibleItems = tpcEvent.Value as IVisibleItem[];
            }
        }
    }
}
