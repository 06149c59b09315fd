/*
 * Action handler for the player-driven character; it keeps the shared UserControllerData next to
 * its action.
 */
namespace TPC_Controller
{
	public abstract class TPCActionUserHandlerAbstract : TPCActionHandlerAbstract
	{
		private UserControllerData _data;
		public TPCActionUserHandlerAbstract(TPCAbstractAction action, UserControllerData data) : base(action)
		{
			_data = data;
		}

		public UserControllerData Data
		{
			get
			{
				return _data;
			}
		}
	}
}
