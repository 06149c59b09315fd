/*
 * Base for per-action handlers: each wraps one action, and by default its Update starts that
 * action with null on every call and ignores events.
 */
using System;
namespace TPC_Controller
{
	public abstract class TPCActionHandlerAbstract
	{
		private TPCAbstractAction _action;
		public TPCActionHandlerAbstract(TPCAbstractAction action)
		{
			_action = action;
		}

		public TPCAbstractAction Action
		{
			get
			{
				return _action;
			}
		}
		public virtual void Update(float deltaTime)
		{
			Action.StartAction (null);
		}

		public virtual void AddTPCEvent(TPCEvent tpcEvent)
		{
		}
	}
}
