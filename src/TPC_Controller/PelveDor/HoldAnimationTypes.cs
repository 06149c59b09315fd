namespace TPC_Controller
{
    namespace PelveDor
    {
        /// <summary>
        /// The animator's "HoldAnimation" values.
        /// </summary>
        public enum HoldAnimationTypes
        {
            neutral,
            oneHandSword,
            twoHandSword
        }
    }
}
