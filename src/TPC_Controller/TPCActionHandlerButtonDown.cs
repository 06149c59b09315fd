/*
 * Starts its action with null only in the frame the named CrossPlatformInputManager button goes
 * down, not while the button is held.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
namespace TPC_Controller
{
	public class TPCActionHandlerButtonDown : TPCActionUserHandlerAbstract
	{
		string _buttonName = string.Empty;
		public TPCActionHandlerButtonDown(TPCAbstractAction action, UserControllerData data, string buttonName) : base(action, data)
		{
			_buttonName = buttonName;
		}
		public override void Update (float deltaTime)
		{
			if (CrossPlatformInputManager.GetButtonDown (_buttonName))
			{
				Action.StartAction (null);
			}
		}

	}
}
