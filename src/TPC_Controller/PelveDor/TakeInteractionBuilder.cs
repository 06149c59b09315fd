/*
 * Carries out one grip change on a takeable item using the character's FinalIK InteractionSystem.
 * Each builder sits under the item and describes a move from the grip in AvalibleFromTakingType to
 * TakingType; TakebleObject picks a builder by those two values and calls Start(Human). That call
 * queues effector stops and the base interaction, which FixedUpdate runs one per physics step.
 * OnConnectEvent, when invoked, attaches the item to the character's pivot for _connectTo, queues
 * a second set of stops and starts, and raises OnTakeObject so a HoldInteraction is created; a
 * none grip releases the item instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public class TakeInteractionBuilder : MonoBehaviour
        {
            [SerializeField]
            InteractionObject _baseInteraction;
            [SerializeField]
            TakingTypes _avalibleFromTakingType;
            [SerializeField]
            TakingTypes _takingType = TakingTypes.inBothHands;
            [SerializeField]
            Transform _pivotTakebleObject;
            [SerializeField]
            HoldAnimationTypes _OnStartHoldAnimation;

            /// <summary>
            /// Pivot on the character that the item is attached to on connect; it can differ from
            /// _takingType.
            /// </summary>
            [SerializeField]
            TakingTypes _connectTo = TakingTypes.inRightHand;

            [SerializeField]
            FullBodyBipedEffector[] OnStartStopList = new FullBodyBipedEffector[] { };


            [SerializeField]
            FullBodyBipedEffector[] OnConnectStopList = new FullBodyBipedEffector[] { };
            [SerializeField]
            HoldAnimationTypes _OnConnectHoldAnimation;
            [SerializeField]
            InteractionObject[] OnConnectStartList = new InteractionObject[] { };

            /// <summary>
            /// Work queues drained by FixedUpdate; they are stacks, so the entry pushed last runs
            /// first.
            /// </summary>
            Stack<FullBodyBipedEffector> _stopStack = new Stack<FullBodyBipedEffector>();
            Stack<InteractionObject> _startStack = new Stack<InteractionObject>();

            TakebleObject _takebleObject;
            Human _human;

            Transform _root;
            /// <summary>
            /// Defaults cached in Start: the pivot's local pose under the item, and the pose of the
            /// interaction targets relative to that pivot.
            /// </summary>
            Vector3 _pivotTakebleDefPos;
            Vector3 _pivotTakebleDefAng;
            Vector3 _interactionTargetDefLocalPosition;
            Vector3 _interactionTargetDefLocalAngles;

            public Action<TakingTypes, HoldAnimationTypes> OnTakeObject;

            Transform _connectPivot;
            bool _movingToPivot;
            bool _connectedComplited;
            public TakingTypes AvalibleFromTakingType
            {
                get
                {
                    return _avalibleFromTakingType;
                }
            }
            public TakingTypes TakingType
            {
                get
                {
                    return _takingType;
                }
            }
            private void Start()
            {
                // Expects an IVisibleItem on this object or a parent, and its model must be a
                // TakebleObject, or the cast throws.
                _takebleObject = (TakebleObject)GetComponentInParent<IVisibleItem>().GetInteractiveObject();
                _root = _takebleObject.ObjTransform;
                _pivotTakebleDefPos = _pivotTakebleObject.localPosition;
                _pivotTakebleDefAng = _pivotTakebleObject.localEulerAngles;

                // With worldPositionStays true the targets keep their place, so the local values
                // read next are their offset from the pivot; LateStart reapplies that offset.
                _baseInteraction.targetsRoot.SetParent(_pivotTakebleObject, true);
                _interactionTargetDefLocalPosition = _baseInteraction.targetsRoot.localPosition;
                _interactionTargetDefLocalAngles = _baseInteraction.targetsRoot.localEulerAngles;
                _baseInteraction.targetsRoot.SetParent(this.transform.parent, true);
            }
            private void FixedUpdate()
            {
                // At most one queued action runs per physics step, and all stops run before any
                // start. Example: OnStartStopList [A, B] plus the base interaction means step 1
                // stops B, step 2 stops A and step 3 starts the base interaction.
                if(_stopStack.Count > 0)
                {
                    _human.Interaction_System.StopInteraction(_stopStack.Pop());
                    return;
                }
                if(_startStack.Count > 0)
                {
                    var startTarget = _startStack.Pop();
                    foreach(var inter in startTarget.GetTargets())
                    {
                        // Starts every effector the InteractionObject has targets for, with
                        // interrupt set to true.
                        _human.Interaction_System.StartInteraction(inter.effectorType, startTarget, true);
                    }
                    return;
                }
            }

            void OnConnectEvent()
            {
                // Connects once per Start(Human); later calls do nothing until the next Start.
                if (_connectedComplited)
                    return;
                // Proceeds for a drop, or when the character has a pivot for _connectTo, which
                // TryGetValue stores in _connectPivot. Otherwise nothing changes and a later call
                // can still connect.
                if (_takingType == TakingTypes.none || _human.PosiblesToTake.TryGetValue(_connectTo, out _connectPivot))
                {
                    foreach (var stopBone in OnConnectStopList)
                    {
                        _stopStack.Push(stopBone);
                    }
                    foreach (var startBone in OnConnectStartList)
                    {
                        _startStack.Push(startBone);
                    }
                    _connectedComplited = true;
                    if(OnTakeObject != null)
                    {
                        // TakebleObject listens here to create the HoldInteraction and break the
                        // take.
                        OnTakeObject(_takingType, _OnConnectHoldAnimation);
                    }

                    // A none grip releases the item; the none hold reported above breaks itself in
                    // HoldInteraction.
                    if(_takingType == TakingTypes.none)
                    {
                        OnDropEvent();
                        return;
                    }

                    if (_takingType == TakingTypes.inBothHands || _takingType == TakingTypes.inRightHand || _takingType == TakingTypes.inLeftHand)
                    {
                        // Hand grips keep their IK targets on the character's body, so the targets
                        // follow the body rather than the item.
                        _baseInteraction.targetsRoot.SetParent(_human.ObjTransform);
                    }
                    // Kinematic bodies and disabled colliders stop physics from moving the item
                    // while it is attached.
                    SwitchPhysic(false);
                    // Restores the pivot's default pose under the item root before the item is
                    // moved.
                    _pivotTakebleObject.SetParent(_root, true);
                    _pivotTakebleObject.localPosition = _pivotTakebleDefPos;
                    _pivotTakebleObject.localEulerAngles = _pivotTakebleDefAng;

                    _pivotTakebleObject.SetParent(_connectPivot, true);
                    _root.SetParent(_pivotTakebleObject, true);
                    _movingToPivot = true;

                    // The root is a child of the pivot here, so zeroing the pivot's local pose
                    // under the connect pivot carries the whole item into place. The last two
                    // parent changes attach the root to the connect pivot and put the pivot back
                    // under the root.
                    _pivotTakebleObject.SetParent(_connectPivot, true);
                    _pivotTakebleObject.localPosition = Vector3.zero;
                    _pivotTakebleObject.localEulerAngles = Vector3.zero;
                    _root.SetParent(_connectPivot, true);
                    _pivotTakebleObject.SetParent(_root, true);
                    _movingToPivot = false;
                }
            }
            void OnDropEvent()
            {
                // Re-enables physics and detaches the item into the scene root.
                SwitchPhysic(true);
                _root.SetParent(null, true);
            }

            /// <summary>
            /// Applies to every rigidbody and collider in the item's hierarchy.
            /// </summary>
            private void SwitchPhysic(bool isOn)
            {
                foreach (var body in _root.GetComponentsInChildren<Rigidbody>())
                {
                    body.isKinematic = !isOn;
                }
                foreach (var collider in _root.GetComponentsInChildren<Collider>())
                {
                    collider.enabled = isOn;
                }
            }
            private void Update()
            {
                if (!_movingToPivot)
                    return;
                // Moves at 3 units per second and turns at 180 degrees per second; once within
                // 0.01 it snaps and reparents the same way OnConnectEvent does. Example: 0.6 units
                // away at 60 frames per second takes about 12 frames.
                _pivotTakebleObject.position = Vector3.MoveTowards(_pivotTakebleObject.position, _connectPivot.position, Time.deltaTime * 3);
                _pivotTakebleObject.rotation = Quaternion.RotateTowards(_pivotTakebleObject.rotation, _connectPivot.rotation, Time.deltaTime * 180);
                if (Vector3.Distance(_pivotTakebleObject.position, _connectPivot.position) < 0.01f)
                {
                    _pivotTakebleObject.SetParent(_connectPivot, true);
                    _pivotTakebleObject.localPosition = Vector3.zero;
                    _pivotTakebleObject.localEulerAngles = Vector3.zero;
                    _root.SetParent(_connectPivot, true);
                    _pivotTakebleObject.SetParent(_root, true);
                    _movingToPivot = false;
                }
            }
            public void Start(Human human)
            {
                _connectedComplited = false;
                _human = human;
                // Position offsets of the base interaction are taken relative to the character.
                _baseInteraction.positionOffsetSpace = _human.ObjTransform;
                foreach (var stopBone in OnStartStopList)
                {
                    _stopStack.Push(stopBone);
                }

                LateStart();

            }
            /// <summary>
            /// Grips other than the hands and none, such as body slots, start the IK targets at the
            /// character's pivot for that grip with the cached offset. Hand grips and none place
            /// the targets at the cached offset from the item's pivot, then parent them to the item
            /// root so they follow the item.
            /// </summary>
            void LateStart()
            {
                if (_takingType != TakingTypes.inBothHands && _takingType != TakingTypes.inRightHand && _takingType != TakingTypes.inLeftHand && _takingType != TakingTypes.none)
                {
                    Transform startPivot;
                    _human.PosiblesToTake.TryGetValue(_takingType, out startPivot);
                    _baseInteraction.targetsRoot.SetParent(startPivot, true);
                    _baseInteraction.targetsRoot.localPosition = _interactionTargetDefLocalPosition;
                    _baseInteraction.targetsRoot.localEulerAngles = _interactionTargetDefLocalAngles;
                }
                else
                {
                    _baseInteraction.targetsRoot.SetParent(_pivotTakebleObject, true);
                    _baseInteraction.targetsRoot.localPosition = _interactionTargetDefLocalPosition;
                    _baseInteraction.targetsRoot.localEulerAngles = _interactionTargetDefLocalAngles;
                    _baseInteraction.targetsRoot.SetParent(_root, true);
                }
                // Pushed last, but FixedUpdate drains all stops before this start runs.
                _startStack.Push(_baseInteraction);
            }
        }
    }
}
