/*
 * Records that a Human holds a takeable object with a given grip, and keeps the character's hold
 * animation in step with all of its holds. When started, it drops any older hold of the same
 * object by the same character that uses another grip. A hold whose grip is none removes itself at
 * once, which is how a drop is expressed. Both starting and breaking recompute the animation from
 * every hold the character still has.
 */
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public class HoldInteraction : Interaction
        {
            TakingTypes _takingType = TakingTypes.inRightHand;
            HoldAnimationTypes _holdType;
            public HoldInteraction(TakingTypes takingType, Human masterObject, TakebleObject submessiveObject, HoldAnimationTypes holdType) : base(masterObject, submessiveObject)
            {
                _takingType = takingType;
                _holdType = holdType;
            }

            public TakingTypes TakingType
            {
                get
                {
                    return _takingType;
                }
            }
            public HoldAnimationTypes HoldType
            {
                get
                {
                    return _holdType;
                }
            }

            protected override void VirtualStart()
            {
                // ActiveInteractions is a copy, so breaking other holds inside this loop is
                // allowed. Example: holding a sword inRightHand and then starting an inBothHands
                // hold on it ends the right-hand hold.
                foreach(var anInteraction in MasterObject.ActiveInteractions)
                {
                    if(anInteraction.SubmessiveObject == SubmessiveObject && anInteraction is HoldInteraction && (anInteraction as HoldInteraction).TakingType != TakingType)
                    {
                        anInteraction.Break();
                    }
                }
                // A none grip means the object is being let go, so Break removes this hold again
                // before the animation is recalculated.
                if (TakingType == TakingTypes.none)
                {
                    Break();
                }

                CalculateTargetHoldType();
            }


            /// <summary>
            /// Interaction.Break has already removed this hold from the character's list, so the
            /// recalculation no longer counts it.
            /// </summary>
            protected override void VirtualBreak()
            {
                CalculateTargetHoldType();
            }

            /// <summary>
            /// Starts from neutral and takes the hold type of any active hold that is oneHandSword
            /// or twoHandSword; when several qualify, the last one in the list wins. Example: a
            /// neutral hold plus a twoHandSword hold gives twoHandSword.
            /// </summary>
            void CalculateTargetHoldType()
            {
                HoldAnimationTypes currentHoldAnimationType = HoldAnimationTypes.neutral;
                foreach (var anInteraction in MasterObject.ActiveInteractions)
                {
                    if(anInteraction is HoldInteraction)
                    {
                        if((anInteraction as HoldInteraction).HoldType == HoldAnimationTypes.oneHandSword || (anInteraction as HoldInteraction).HoldType == HoldAnimationTypes.twoHandSword)
                        {
                            currentHoldAnimationType = (anInteraction as HoldInteraction).HoldType;
                        }
                    }
                }
                (MasterObject as Human).SetHoldAnimation(currentHoldAnimationType);
            }
        }
    }
}
