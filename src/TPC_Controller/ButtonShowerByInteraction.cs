/*
 * Shows this object's UI Image while any available take interaction fits the chosen mode: with
 * pick-up mode on, a non-hold taking type; with it off, a hold taking type. It reacts only to
 * avalibleInteractions events from the static listener.
 */
using UnityEngine;
using UnityEngine.UI;
using TPC_Controller.PelveDor;

namespace TPC_Controller
{
    public class ButtonShowerByInteraction : MonoBehaviour
    {
		[SerializeField]
		private bool _pickUpMode = true;

		private bool btnEnable = true;
		private bool BtnEnable{
			set{
				if (btnEnable == value)
					return;
				GetComponent<Image> ().enabled = value;
				btnEnable = value;
			}
			get{return btnEnable;}
		}
    
		// Use this for initialization
		void Awake () {
			TPCStaticActionListner.OnEvent += AddTPCEvent;
			BtnEnable = false;
		}

		void OnDestroy(){
			TPCStaticActionListner.OnEvent -= AddTPCEvent;
		}

		void AddTPCEvent(TPCEvent tpcEvent){
			if (tpcEvent.EventType == TPCEventTypes.avalibleInteractions) {
				Interaction[] interactions = tpcEvent.Value as Interaction[];

				// Stops at the first matching take interaction; interactions of other kinds are
				// skipped.
				foreach (Interaction i in interactions) {
					TakeInteraction ti = null;
					if (i is TakeInteraction)
						ti = i as TakeInteraction;
					else
						continue;

					if (_pickUpMode){
						if (ti.TakingType != TakingTypes.hold){
							BtnEnable = true;
							return;
						}
					}else{
						if (ti.TakingType == TakingTypes.hold){
							BtnEnable = true;
							return;
						}
					}
				}
				// Reached only when nothing matched, including for an empty array.
				BtnEnable = false;
			}
		}
        
    
    }
}
