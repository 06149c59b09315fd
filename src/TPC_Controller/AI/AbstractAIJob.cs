/*
 * Base for AI jobs: a job gets its controller in Start, is driven by Update, receives the
 * character's actions and events, and ends through Complite, which passes success or failure to
 * OnJobComplite when someone has subscribed.
 */
using System;
namespace TPC_Controller.AI
{
	public abstract class AbstractAIJob : ITPCActionsHandler
	{
		public Action<bool> OnJobComplite;
		protected AIController _aiController;

		public AbstractAIJob()
		{
		}
		public virtual void Start (AIController aiController) 
		{
			_aiController = aiController;
		}
		public virtual void Break()
		{
			Complite (false);
		}
		public virtual void Complite(bool result)
		{
			if (OnJobComplite != null)
			{
				OnJobComplite (result);
			}
		}
		public virtual void Update(float deltaTime)
		{
			
		}
		public virtual void AddTPCAction (TPCAbstractAction action)
		{
		}
		public virtual void RemoveTPCAction (TPCAbstractAction action)
		{
		}
		public virtual void AddTPCEvent(TPCEvent tpcEvent)
		{
		}
	}
}
