/*
 * Starts its action on a deltaTime countdown and stores the items carried by any visibleItems
 * event in Data.VisibleItems.
 */
using System;

namespace TPC_Controller.AI
{
    public class TPCActionAIHandlerGetVisibleItems : TPCActionAIHandlerAbstract
    {
        
        /// <summary>
        /// Starts at 0, so the first Update already fires.
        /// </summary>
        float _nextTimeWork;

        public TPCActionAIHandlerGetVisibleItems(TPCAbstractAction action, AiControllerData data) 
            : base(action, data){ } 

        public override void Update(float deltaTime) {
            _nextTimeWork -= deltaTime;
            if(_nextTimeWork < 0) {
                Action.StartAction();
                // The timer is reset rather than added to, so overshoot is dropped. At deltaTime
                // 0.016 it fires about every 63 frames.
                _nextTimeWork = 1f;
            }
        }

        public override void AddTPCEvent(TPCEvent tpcEvent) {
            if (tpcEvent.EventType == TPCEventTypes.visibleItems) {
                Data.VisibleItems = tpcEvent.Value as IVisibleItem[];
            }
        }
    }
}
