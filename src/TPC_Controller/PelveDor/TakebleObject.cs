/*
 * Lets a Human take, regrip and drop an item through TakeInteractionBuilder components found under
 * the item's transform. ChecPosibleToTake selects and caches a builder for the requested grip
 * change, and StartTakeInteraction runs the cached builder. The builder's OnTakeObject callback
 * then turns the finished take into a HoldInteraction. The two calls must come in that order for
 * the same grip.
 */
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public class TakebleObject : InteractiveObject
        {
            HoldAnimationTypes _holdAnimationType;
            TakeInteractionBuilder _lastTakeInteractionBuilder;
            Human _human;
            public TakebleObject(Transform takebleObjectTransform) : base(takebleObjectTransform)
            {

            }

            /// <summary>
            /// Fails if any current interaction belongs to another master. The current grip is that
            /// of the last hold found, or none if the item is free, and a free item more than 4
            /// units away is refused. Example: a free sword and a request for inRightHand match a
            /// builder from none to inRightHand; the same sword held inRightHand and a request for
            /// inBothHands need a builder from inRightHand to inBothHands.
            /// </summary>
            public bool ChecPosibleToTake(Human human, TakingTypes type)
            {
                var takeble = TakingTypes.none;
                foreach(var anInteraction in ActiveInteractions)
                {
                    if (anInteraction.MasterObject != human)
                        return false;
                    if(anInteraction is HoldInteraction)
                    {
                        takeble = (anInteraction as HoldInteraction).TakingType;
                    }
                }
                if (takeble == TakingTypes.none && Vector3.Distance(ObjTransform.position, human.ObjTransform.position) > 4)
                    return false;
                foreach(var aBuilder in ObjTransform.GetComponentsInChildren<TakeInteractionBuilder>())
                {
                    if (aBuilder.AvalibleFromTakingType == takeble && aBuilder.TakingType == type)
                    {
                        _lastTakeInteractionBuilder = aBuilder;
                        return true;
                    }
                }
                return false;
            }

            public bool StartTakeInteraction(Human human, TakingTypes type)
            {
                foreach (var aBuilder in ObjTransform.GetComponentsInChildren<TakeInteractionBuilder>())
                {
                    // Unsubscribing from every builder first leaves exactly one callback, on the
                    // chosen builder, even after repeated takes.
                    aBuilder.OnTakeObject -= OnTakeObject;
                }
                _lastTakeInteractionBuilder.OnTakeObject += OnTakeObject;
                _human = human;
                _lastTakeInteractionBuilder.Start(human);
                return true;
            }

            void OnTakeObject(TakingTypes takingType, HoldAnimationTypes holdType)
            {
                // The hold starts before the take is broken, so GetPosibleInteractions keeps
                // returning nothing until the hold exists.
                var holdInteraction = new HoldInteraction(takingType, _human, this, holdType);
                holdInteraction.Start();
                foreach (var anInteraction in ActiveInteractions)
                {
                    // Only the first take on this item is broken.
                    if (anInteraction is TakeInteraction && anInteraction.SubmessiveObject == this)
                    {
                        anInteraction.Break();
                        break;
                    }
                }
            }

        }
    }
}
