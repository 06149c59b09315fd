using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Actions started without parameters.
    /// </summary>
    public class TPCActionOnStartUniversal : TPCAbstractAction
    {
        /// <summary>
        /// On start delegate.
        /// </summary>
        public delegate void OnStartDelegate();

        private OnStartDelegate _onStart;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TPC_Controller.TPCActionOnStartUniversal"/> class.
        /// </summary>
        public TPCActionOnStartUniversal(OnStartDelegate onStart, TPCActionTypes type = TPCActionTypes.inputJump)
        {
            _onStart = onStart;
			_actionType = type;
        }

		/// <summary>
		/// The parameter is ignored.
		/// </summary>
		protected override void StartActionProtected(object parameter = null)
        {
            _onStart();
        }
    }
}
