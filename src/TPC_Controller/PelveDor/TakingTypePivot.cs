/*
 * Marks a transform under the character as the attachment point for one grip; Human collects these
 * into its pivot map.
 */
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public class TakingTypePivot : MonoBehaviour
        {
            [SerializeField]
            TakingTypes _takeType = TakingTypes.inRightHand;

            public TakingTypes TakeType
            {
                get
                {
                    return _takeType;
                }
            }
        }
    }
}
