/*
 * Base for anything that can take part in interactions: it wraps a scene transform, keeps the list
 * of interactions it currently takes part in, and raises callbacks on each add and remove.
 * Interaction.Start and Break maintain this list for both participants. Subclasses override
 * GetPosibleInteractions to offer new interactions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public abstract class InteractiveObject
        {
            Transform _transform;
            List<Interaction> _activeInteractions = new List<Interaction>();
            public InteractiveObject(Transform transform)
            {
                _transform = transform;
            }
            public Transform ObjTransform
            {
                get
                {
                    return _transform;
                }
            }

            public Interaction[] ActiveInteractions
            {
                get
                {
                    // Returns a fresh array, so callers may start or break interactions while
                    // looping over the result.
                    return _activeInteractions.ToArray();
                }
            }

            public Action<Interaction> OnAddActiveInteraction;
            public Action<Interaction> OnRemoveActiveInteraction;
            public void AddActiveInteraction(Interaction interaction)
            {
                // No duplicate check is made: adding the same interaction twice lists it twice.
                _activeInteractions.Add(interaction);
                if(OnAddActiveInteraction != null)
                {
                    OnAddActiveInteraction(interaction);
                }
            }

            public void RemoveActiveInteraction(Interaction interaction)
            {
                // List.Remove ignores an interaction that is not listed, but the remove callback
                // still fires.
                _activeInteractions.Remove(interaction);
                if (OnRemoveActiveInteraction != null)
                {
                    OnRemoveActiveInteraction(interaction);
                }
            }
            public virtual List<Interaction> GetPosibleInteractions(InteractiveObject interactiveObject = null)
            {
                // By default nothing is offered.
                return new List<Interaction>();
            }
            public void Update(float deltaTime)
            {
                // Iterates the live list by index; each interaction's own Update does the work.
                for(var i = 0; i < _activeInteractions.Count; i++)
                {
                    _activeInteractions[i].Update(deltaTime);
                }
            }
        }
    }
}
