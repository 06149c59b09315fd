/*
 * Action that, when started, passes its parameter to the stored callback as an InteractiveObject
 * array.
 */
using System;
using TPC_Controller.PelveDor;
using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Actions of Get Avalible Interactions type.
    /// </summary>
    public class TPCActionGetAvalibleInteractions : TPCAbstractAction
    {
		private Action<InteractiveObject[]> _onRequest;
		
		
		public TPCActionGetAvalibleInteractions(Action<InteractiveObject[]> onRequest)
        {
            _onRequest = onRequest;
            _actionType = TPCActionTypes.getAvalibleInteractions;
        }

		protected override void StartActionProtected(object parameter = null)
        {
			// The as-cast yields null if the parameter is absent or of another type, so the
			// callback must accept null.
			_onRequest (parameter as InteractiveObject[]);
        }
    }
}
