// Stand-in for Final IK's interaction system: written for this project from its callers, not the package's code.
// No real IK: starting an interaction records it for its effector and sends the object's messages at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector { Body, LeftShoulder, RightShoulder, LeftThigh, RightThigh, LeftHand, RightHand, LeftFoot, RightFoot }

    public class InteractionTarget : MonoBehaviour
    {
        public FullBodyBipedEffector effectorType;
    }

    public class InteractionObject : MonoBehaviour
    {
        /// <summary>A message that the interaction sends: the method name and the GameObject that receives it.</summary>
        [Serializable]
        public class Message
        {
            public string function;
            public GameObject recipient;
        }

        public Transform targetsRoot;
        public Transform positionOffsetSpace;
        public Message[] messages = new Message[0];

        public InteractionTarget[] GetTargets() { return targetsRoot.GetComponentsInChildren<InteractionTarget>(); }
    }

    public class InteractionSystem : MonoBehaviour
    {
        Dictionary<FullBodyBipedEffector, InteractionObject> _running = new Dictionary<FullBodyBipedEffector, InteractionObject>();

        public bool StartInteraction(FullBodyBipedEffector effector, InteractionObject interactionObject, bool interrupt)
        {
            if (_running.ContainsKey(effector) && !interrupt) return false;
            _running[effector] = interactionObject;
            foreach (InteractionObject.Message m in interactionObject.messages)
                if (m.recipient != null) m.recipient.SendMessage(m.function);
            return true;
        }

        public bool StopInteraction(FullBodyBipedEffector effector) { return _running.Remove(effector); }
    }
}
