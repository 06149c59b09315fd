/*
 * Base class for a relation between a master object and a submissive object, such as a character
 * holding an item. Start registers the interaction on both objects and Break unregisters it from
 * both; each then calls its virtual hook for subclasses.
 */
using UnityEngine;

namespace TPC_Controller
{
    namespace PelveDor
    {
        public abstract class Interaction
        {
            InteractiveObject _masterObject;
            InteractiveObject _submessiveObject;

            public Interaction(InteractiveObject masterObject, InteractiveObject submessiveObject)
            {
                _masterObject = masterObject;
                _submessiveObject = submessiveObject;
            }

            public InteractiveObject MasterObject
            {
                get
                {
                    return _masterObject;
                }
            }

            public InteractiveObject SubmessiveObject
            {
                get
                {
                    return _submessiveObject;
                }
            }

            public void Start()
            {
                // Registration comes before VirtualStart so subclasses see this interaction in the
                // lists they scan.
                _masterObject.AddActiveInteraction(this);
                _submessiveObject.AddActiveInteraction(this);
                VirtualStart();
            }

            protected virtual void VirtualStart()
            {

            }
            protected virtual void VirtualComplete()
            {

            }
            public void Break()
            {
                // Removal comes before VirtualBreak so hooks recompute state without this
                // interaction.
                _masterObject.RemoveActiveInteraction(this);
                _submessiveObject.RemoveActiveInteraction(this);
                VirtualBreak();
            }

            protected virtual void VirtualBreak()
            {

            }
            /// <summary>
            /// Invoked by InteractiveObject.Update of each object that has this interaction in its
            /// list.
            /// </summary>
            public virtual void Update(float deltaTime)
            {

            }
            
        }

    }
}
