/*
 * Starts its action each update while an attack target exists and passes a distance and direction
 * test.
 */
using System;

namespace TPC_Controller.AI
{
    public class TPCActionAIHandlerByDistToTarget : TPCActionAIHandlerAbstract
    {
        public TPCActionAIHandlerByDistToTarget(TPCAbstractAction action, AiControllerData data) 
            : base(action, data){ } 

        public override void Update(float deltaTime) {
            if (Data.attackTarget == null)
                return;
            // This uses the full vector length, not only z. A target at (1.5, 0, 1.5) has length
            // about 2.12 and fails.
            if (Data.normalToTarget.z > 0.8f && Data.vectorToTarget.magnitude < 2f) {
                Action.StartAction();
            }
        }
    }
}
