using System.Collections.Generic;
using UnityEngine;

namespace TPC_Controller.PelveDor
{
    /// <summary>
    /// Dropping ends the first matching hold interaction between the same two objects.
    /// </summary>
    public class DropInteraction : Interaction
    {
        public DropInteraction(InteractiveObject masterObject, InteractiveObject submessiveObject) : base(masterObject, submessiveObject)
        {
            
        }

        protected override void VirtualStart(){
            Interaction[] interactions = MasterObject.ActiveInteractions;
            foreach (Interaction i in interactions) {
                // Matches the same objects by reference; when no hold is found, none ends.
                if (i.MasterObject == MasterObject && i.SubmessiveObject == SubmessiveObject && i is HoldInteraction) {
                    i.Break ();
                    break;
                }
            }
            // The drop is done at once, so it ends too, and no longer lists the object as busy.
            Break ();
        }
    }
}
