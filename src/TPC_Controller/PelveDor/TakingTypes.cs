namespace TPC_Controller
{
    namespace PelveDor
    {
        /// <summary>
        /// The slots an object can be taken into; none is a release. HumanAdapter casts a value to
        /// CarringType, which keeps the same numbers for the names they share.
        /// </summary>
        public enum TakingTypes
        {
            none,
            inRightHand,
            inLeftHand,
            inBothHands,
            hold
        }
    }
}
