using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Actions of On Damage type.
    /// </summary>
    public class TPCActionOnDamage : TPCAbstractAction
    {
        /// <summary>
        /// On damage delegate.
        /// </summary>
        public delegate void OnStartDelegate(DamageParameters value);

        private OnStartDelegate _onStart;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TPC_Controller.TPCActionOnDamage"/> class.
        /// </summary>
        public TPCActionOnDamage(OnStartDelegate onStart)
        {
            _onStart = onStart;
            _actionType = TPCActionTypes.damageRecive;
        }

        /// <summary>
        /// The parameter must be a DamageParameters; anything else throws InvalidCastException.
        /// Null passes the cast and reaches the callback as null.
        /// </summary>
        protected override void StartActionProtected(object parameter = null)
        {
            _onStart((DamageParameters)parameter);
        }
    }
}
