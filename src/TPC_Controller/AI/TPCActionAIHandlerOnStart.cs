/*
 * Starts its action on every update while Data.attackTarget is set, and does nothing while it is
 * null.
 */
using System;

namespace TPC_Controller.AI
{
    public class TPCActionAIHandlerOnStart : TPCActionAIHandlerAbstract
    {
        public TPCActionAIHandlerOnStart(TPCAbstractAction action, AiControllerData data) 
            : base(action, data){ } 
        public override void Update(float deltaTime) {
            if (Data.attackTarget == null)
                return;
            Action.StartAction();
        }
    }
}
