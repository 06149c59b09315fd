/*
 * Shows or hides this object's UI Image as actions of one configured type are added to or removed
 * from a character, by listening to the static events of TPCStaticActionListner.
 */
using UnityEngine;
using UnityEngine.UI;
using TPC_Controller;

namespace TPC_Controller
{
    public class ButtonShowerByActionType : MonoBehaviour
    {
		[SerializeField]
		private TPCActionTypes _actionType = TPCActionTypes.inputJump;

		private bool btnEnable = true;
		/// <summary>
		/// Touches the Image only when the value changes; the field starts true so that the Awake
		/// call with false really hides the image.
		/// </summary>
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
			TPCStaticActionListner.OnAddAction += AddTPCAction;
			TPCStaticActionListner.OnRemoveAction += RemoveTPCAction;
			BtnEnable = false;
		}

		/// <summary>
		/// Unsubscribes from the static delegates so they stop calling a destroyed component.
		/// </summary>
		void OnDestroy(){
			TPCStaticActionListner.OnAddAction -= AddTPCAction;
			TPCStaticActionListner.OnRemoveAction -= RemoveTPCAction;
		}

		void AddTPCAction(TPCAbstractAction action){
			if (action.ActionType == _actionType)
				BtnEnable = true;
		}

		void RemoveTPCAction(TPCAbstractAction action){
			if(action.ActionType == _actionType)
				BtnEnable = false;
		}
        
    
    }
}
