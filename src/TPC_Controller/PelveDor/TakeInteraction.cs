/*
 * Drives one attempt by a Human to take an item. If the character already holds the item, starting
 * hands control straight to the item's cached builder. Otherwise the character first walks towards
 * the item through an AutoMoveTarget stored in DataTPC, and the builder starts only if that move
 * reports success. A failed move breaks the take; TakebleObject breaks it once the builder reports
 * the item connected.
 */
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public class TakeInteraction : Interaction
        {
            DataTPC _masterData;
            TakingTypes _takingType = TakingTypes.inRightHand;
            Transform _pivotHumanHand;
            Transform _pivotTakeble;
            Transform _transformTakingObject;

            Vector3 _pivotTakebleDefPos;
            Vector3 _pivotTakebleDefAng;

            public TakeInteraction(DataTPC masterData, TakingTypes takingType, Human masterObject, TakebleObject submessiveObject):base(masterObject, submessiveObject)
            {
                _takingType = takingType;
                _masterData = masterData;
            }

            public TakingTypes TakingType
            {
                get
                {
                    return _takingType;
                }
            }

            protected override void VirtualStart()
            {
                // This is a regrip: the item is already in hand, so no approach move is needed.
                foreach (var aInteraction in MasterObject.ActiveInteractions)
                {
                    if (aInteraction is HoldInteraction && aInteraction.SubmessiveObject == SubmessiveObject)
                    {
                        if ((SubmessiveObject as TakebleObject).StartTakeInteraction(MasterObject as Human, _takingType))
                        {
                        }
                        return;
                    }
                }
                // Stops one unit short of the item along the line from the character. Example:
                // character at (0,0,0) and item at (3,0,0) give delta (3,0,0), target (2,0,0) and
                // facing (1,0,0).
                var delta = SubmessiveObject.ObjTransform.position - _masterData.TransformTPC.position;
                _masterData.autoMoveTarget = new AutoMoveTarget(SubmessiveObject.ObjTransform.position - delta.normalized, delta.normalized, 0.5f, 2f);
                _masterData.autoMoveTarget.OnComplite += AutoMoveCompeted;
            }

            /// <summary>
            /// Callback from the AutoMoveTarget; false means the approach did not finish.
            /// </summary>
            void AutoMoveCompeted(bool result)
            {
                if (!result)
                {
                    Break();
                    return;
                }
                (SubmessiveObject as TakebleObject).StartTakeInteraction(MasterObject as Human, _takingType);
            }


        }
    }
}
