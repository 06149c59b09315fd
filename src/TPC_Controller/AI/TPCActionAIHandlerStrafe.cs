/*
 * Passes Data.strafePhase to its action when the target is near and normalToTarget.z exceeds 0.8,
 * and 0 otherwise.
 */
using System;

namespace TPC_Controller.AI
{
    public class TPCActionAIHandlerStrafe : TPCActionAIHandlerAbstract
    {
        public TPCActionAIHandlerStrafe(TPCAbstractAction action, AiControllerData data) 
            : base(action, data){ } 

        public override void Update(float deltaTime) {
            if(Data.attackTarget==null)
                return;
            // Between 1.5 and 2 on z this overlaps the move handler's range, so both actions
            // receive nonzero values.
            if (Data.vectorToTarget.z <= 2f && Data.normalToTarget.z > 0.8f) {
                Action.StartAction(Data.strafePhase);                
            } else {
                Action.StartAction(0f);
            }
        }
    }
}
