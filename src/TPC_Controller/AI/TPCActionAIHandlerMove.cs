/*
 * Sends 0.5 to its action when the target is more than 1.5 along z and normalToTarget.z exceeds
 * 0.8.
 */
using System;

namespace TPC_Controller.AI
{
    public class TPCActionAIHandlerMove : TPCActionAIHandlerAbstract
    {
        public TPCActionAIHandlerMove(TPCAbstractAction action, AiControllerData data) 
            : base(action, data){ } 

        public override void Update(float deltaTime) {
            if (Data.attackTarget == null)
                return;
            if (Data.vectorToTarget.z > 1.5f && Data.normalToTarget.z > 0.8f){
                Action.StartAction(0.5f);
            }else{
                // Every other case sends 0, including a target nearer than 1.5 on z.
                Action.StartAction(0f);
            }
        }
    }
}
