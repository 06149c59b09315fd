/*
 * Base for character actions: each carries an action type, set by subclasses, that handlers filter
 * on, and StartAction forwards an optional parameter to StartActionProtected, which does nothing
 * unless overridden.
 */
namespace TPC_Controller
{
    /// <summary>
    /// Базовый класс действий.
    /// </summary>
    public abstract class TPCAbstractAction
    {
        protected TPCActionTypes _actionType = TPCActionTypes.inputJump;

        public TPCActionTypes ActionType { get { return _actionType; } }
      
        /// <summary>
        /// Выпоняет действие.
        /// </summary>
        public void StartAction(object parameter = null)
        {
			StartActionProtected (parameter);
        }

		protected virtual void StartActionProtected(object parameter = null){}
    }
}
