/*
 * Models the playable character as an interactive object that offers take and drop actions. The
 * constructor collects attachment pivots from TakingTypePivot components under the character.
 * GetPosibleInteractions uses these pivots, together with the grips already used by the
 * character's HoldInteractions, to build TakeInteraction and DropInteraction candidates.
 * SetHoldAnimation writes the chosen hold animation into the shared DataTPC that the take
 * interactions also use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public class Human : InteractiveObject
        {
            /// <summary>
            /// Maps each grip to the transform an item is attached to for it; only grips that have
            /// a pivot under the character are tried in the take loop.
            /// </summary>
            Dictionary<TakingTypes, Transform> _posiblesToTake = new Dictionary<TakingTypes, Transform>();
            InteractionSystem _interactionSystem;
            DataTPC _data;
            public Human(DataTPC data, Transform character) : base(character)
            {
                // GetComponentsInChildren also searches the character's own transform; two pivots
                // with the same TakeType make Dictionary.Add throw.
                foreach(var anPivot in character.GetComponentsInChildren<TakingTypePivot>())
                {
                    _posiblesToTake.Add(anPivot.TakeType, anPivot.transform);
                }
                _data = data;
                _interactionSystem = character.GetComponent<InteractionSystem>();
            }
            public InteractionSystem Interaction_System
            {
                get
                {
                    return _interactionSystem;
                }
            }

            public Dictionary<TakingTypes, Transform> PosiblesToTake
            {
                get
                {
                    return _posiblesToTake;
                }
            }
            /// <summary>
            /// Returns new interactions that have not been started: drops when no target is given,
            /// takes when the target is a TakebleObject, and an empty list for any other target.
            /// </summary>
            public override List<Interaction> GetPosibleInteractions(InteractiveObject interactiveObject = null)
            {
                var result = new List<Interaction>();
                var usedTakingTypes = new List<TakingTypes>();
                if(ActiveInteractions.Length > 0)
                {
                    foreach (var inter in ActiveInteractions)
                    {
                        // While any take is under way, nothing else is offered.
                        if (inter is TakeInteraction)
                        {
                            return result;
                        }
                        else if (inter is HoldInteraction)
                        {
                            var hold = inter as HoldInteraction;
                            usedTakingTypes.Add(hold.TakingType);
                            // Grips block each other: a both-hands hold blocks both single hands,
                            // and a single-hand hold blocks both hands. Example: a hold
                            // inRightHand marks inRightHand and inBothHands as used, so inLeftHand
                            // can still be offered.
                            if(hold.TakingType == TakingTypes.inBothHands)
                            {
                                usedTakingTypes.Add(TakingTypes.inRightHand);
                                usedTakingTypes.Add(TakingTypes.inLeftHand);
                            }
                            if(hold.TakingType == TakingTypes.inRightHand || hold.TakingType == TakingTypes.inLeftHand)
                            {
                                usedTakingTypes.Add(TakingTypes.inBothHands);
                            }
                        }
                    }
                }
                // With no target, each held object can be dropped.
                if (interactiveObject == null)
                {
                    foreach (var inter in ActiveInteractions)
                    {
                        if (inter is HoldInteraction)
                            result.Add(new DropInteraction(this, inter.SubmessiveObject));
                    }
                }
                
                if(interactiveObject is TakebleObject)
                {
                    var takebleObject = interactiveObject as TakebleObject;
                    // The none grip is checked apart from the pivot loop and is not filtered by
                    // used grips; a builder for it turns a held item into a drop.
                    if (takebleObject.ChecPosibleToTake(this, TakingTypes.none))
                    {
                        result.Add(new TakeInteraction(_data, TakingTypes.none, this, takebleObject));
                    }
                    // Each successful check also caches the matching builder inside the object, so
                    // the last successful check decides which builder a later StartTakeInteraction
                    // runs.
                    foreach (var take in PosiblesToTake.Keys)
                    {
                        if (usedTakingTypes.Contains(take))
                            continue;
                        if (takebleObject.ChecPosibleToTake(this, take))
                        {
                            result.Add(new TakeInteraction(_data, take, this, takebleObject));
                        }
                    }
                }
                
                return result;
            }

            public void SetHoldAnimation(HoldAnimationTypes holdAnimation)
            {
                // Stored as the enum's integer value.
                _data.HoldAnimationType = (int)holdAnimation;
            }
        }
    }
}
