/*
 * Keeps one button per available interaction: on each avalibleInteractions event it reuses
 * existing buttons in order, instantiates more from the prefab under this transform when short,
 * and destroys surplus ones.
 */
using System.Collections.Generic;
using UnityEngine;
using TPC_Controller.PelveDor;

namespace TPC_Controller.UI
{
	public class PanelUseObjects : MonoBehaviour {
		[SerializeField]
		private Transform _btnPrefub;

		private List<UseObjectButton> _spawnedBtns = new List<UseObjectButton>();
        
		// Use this for initialization
		void Awake () {
			TPCStaticActionListner.OnEvent += AddTPCEvent;
		}

		void OnDestroy(){
			TPCStaticActionListner.OnEvent -= AddTPCEvent;
		}

		void AddTPCEvent(TPCEvent tpcEvent){
			if (tpcEvent.EventType == TPCEventTypes.avalibleInteractions) {
				int counter = 0;
				Interaction[] interactions = tpcEvent.Value as Interaction[];
				foreach (Interaction interactionItem in interactions) {
					// Three interactions with one button spawn two more; a later event with one
					// interaction reuses the first and destroys the other two.
					while(counter >= _spawnedBtns.Count){
						Transform spawnedBtn = Instantiate (_btnPrefub,transform);
						_spawnedBtns.Add(spawnedBtn.GetComponent<UseObjectButton>());
					}
					_spawnedBtns [counter].InteractionOnClick = interactionItem;
					counter++;
				}

				while (counter < _spawnedBtns.Count) {
					Destroy (_spawnedBtns [counter].gameObject);
					// Removing at counter shifts later buttons down, so the index stays the same
					// until the list shrinks to counter.
					_spawnedBtns.RemoveAt (counter);
				}
			}
		}
        
		void Start () {
		
		}

		void Update () {
		
		}
	}
}
