/*
 * Steers toward the attack target by passing a turn value in the range -1 to 1 to its action.
 */
using System;

namespace TPC_Controller.AI
{
    public class TPCActionAIHandlerTurn : TPCActionAIHandlerAbstract
    {
        public TPCActionAIHandlerTurn(TPCAbstractAction action, AiControllerData data) 
            : base(action, data){ } 

        public override void Update(float deltaTime) {
            if (Data.attackTarget == null)
                return;
            // With z positive the turn follows x, so (0.3, 0, 0.9) gives 0.3. Otherwise the turn
            // is full: x of 0.3 gives 1, and x of -0.2 or 0 gives -1.
            if (Data.normalToTarget.z > 0f) {
                Action.StartAction(Data.normalToTarget.x);
            } else if( Data.normalToTarget.x > 0f) {
                Action.StartAction(1f);
            }else {
                Action.StartAction(-1f);
            }
        }
    }
}
