using UnityEngine;


namespace TPC_Controller
{
    /// <summary>
    /// Actions of Attack type.
    /// </summary>
    public class TPCActionAttack : TPCAbstractAction
    {
        /// <summary>
        /// On attack start delegate.
        /// </summary>
        public delegate void OnStartDelegate();

        private OnStartDelegate _onStart;
        /// <summary>
        /// block is both the first value and the constructor default.
        /// </summary>
        public enum AttackTypes
        {
            block,
            toLeft,
            toRigth,
            toForward
        }

        private AttackTypes _attackType;
        /// <summary>
        /// Initializes a new instance of the <see cref="T:TPC_Controller.TPCActionAttack"/> class.
        /// </summary>
        public TPCActionAttack(OnStartDelegate onStart, AttackTypes type = AttackTypes.block)
        {
            _onStart = onStart;
            _actionType = TPCActionTypes.attack;
            _attackType = type;
        }

        public AttackTypes AttackType
        {
            get { return _attackType; }
        }

        /// <summary>
        /// The parameter is ignored; only the stored callback runs.
        /// </summary>
        protected override void StartActionProtected(object parameter = null)
        {
            _onStart();
        }
    }
}
