using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Actions started with a float parameter.
    /// </summary>
    public class TPCActionOnStartFloat : TPCAbstractAction
    {
        /// <summary>
        /// On start delegate.
        /// </summary>
        public delegate void OnStartDelegate(float value);

        private OnStartDelegate _onStart;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TPC_Controller.TPCActionOnStartFloat"/> class.
        /// </summary>
        public TPCActionOnStartFloat(OnStartDelegate onStart, TPCActionTypes type = TPCActionTypes.inputJump)
        {
            _onStart = onStart;
            _actionType = type;
        }

        /// <summary>
        /// Unboxing requires an exact boxed float: a null, int or double parameter throws.
        /// </summary>
        protected override void StartActionProtected(object parameter = null)
        {
            _onStart((float)parameter);
        }
    }
}
