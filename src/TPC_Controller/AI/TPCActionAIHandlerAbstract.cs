/*
 * Action handler for AI-driven characters; it keeps the shared AiControllerData next to the action
 * it wraps.
 */
using UnityEngine;

namespace TPC_Controller.AI
{
	public abstract class TPCActionAIHandlerAbstract : TPCActionHandlerAbstract
	{
		private AiControllerData _data;

		public TPCActionAIHandlerAbstract(TPCAbstractAction action, AiControllerData data) : base(action)
		{
			_data = data;
		}

		public AiControllerData Data
		{
			get
			{
				return _data;
			}
		}
	}
}
