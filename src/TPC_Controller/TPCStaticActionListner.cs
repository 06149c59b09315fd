/*
 * Passes the actions and events that its sibling TPCController hands to its handlers on to static
 * delegates, so UI objects without a reference to the character can subscribe. Because the
 * delegates are static, subscribers hear from every character that has this component.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCStaticActionListner : MonoBehaviour, ITPCActionsHandler
    {
		public static System.Action<TPCAbstractAction> OnAddAction;
		public static System.Action<TPCAbstractAction> OnRemoveAction;
		public static System.Action<TPCEvent> OnEvent;


		// Use this for initialization
		void Start () {
		
		}

		// Update is called once per frame
		void Update () {
		
		}

		void OnEnable(){
			GetComponent<TPCController> ().AddHandler (this);
		}

		void OnDisable(){
			GetComponent<TPCController> ().RemoveHandler (this);
		}

		public void AddTPCEvent(TPCEvent tpcEvent){
			if (OnEvent != null) {
				OnEvent (tpcEvent);
			}
		}

		public void AddTPCAction(TPCAbstractAction action){
			if (OnAddAction != null) {
				OnAddAction(action);
			}
		}

		public void RemoveTPCAction(TPCAbstractAction action){
			if (OnRemoveAction != null)
				OnRemoveAction(action);
		}
    }
}
