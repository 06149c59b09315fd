/*
 * UI button bound to one interaction: clicking starts it, and each physics step moves the button
 * to the screen point of the interaction's target object.
 */
using UnityEngine;
using TPC_Controller.PelveDor;
using UnityEngine.UI;

namespace TPC_Controller.UI
{
    public class UseObjectButton : MonoBehaviour
    {
		private Interaction _interaction;

		public Interaction InteractionOnClick{
			set{_interaction = value;}
			get{return _interaction;}
		}

		// Use this for initialization
		void Start () {
			GetComponent<Button> ().onClick.AddListener (OnClick);
		}

		void OnClick(){
			// Clicks before an interaction is assigned do nothing.
			if (_interaction == null)
				return;
			_interaction.Start ();
		}

		void FixedUpdate(){
			if (_interaction == null)
				return;
			
			// Projects through the main camera into screen pixels.
			transform.position = Camera.main.WorldToScreenPoint(_interaction.SubmessiveObject.ObjTransform.position);
		}
    }
}
