/*
 * UI button that starts the attack action whose AttackType matches the serialized _attackType. It
 * learns of actions through the static add and remove events of TPCStaticActionListner, and its
 * Image stays hidden while it holds no matching action.
 */
using UnityEngine;
using UnityEngine.UI;
using TPC_Controller;

namespace TPC_Controller
{
	public class ButtonForStartAttackAction : MonoBehaviour
	{
		private  TPCActionAttack _attackAction = null;
		[SerializeField]
		private TPCActionAttack.AttackTypes _attackType;

		TPCActionAttack AttackAction
		{
			get
			{
				return _attackAction;
			}
			set
			{
				
				_attackAction = value;
				BtnEnable = !(_attackAction == null);
			}
		}
		/// <summary>
		/// Starts as true so that the false set in Awake gets past the equality check and hides the
		/// Image.
		/// </summary>
		bool btnEnable = true;
		bool BtnEnable
		{
			get
			{
				return btnEnable;
			}
			set
			{
				if (btnEnable == value)
				{
					return;
				}
				GetComponent<Image> ().enabled = value;
				btnEnable = value;
			}
		}

		void Awake()
		{
			TPCStaticActionListner.OnAddAction += AddTPCAction;
			TPCStaticActionListner.OnRemoveAction += RemoveTPCAction;
			BtnEnable = false;
			GetComponent<Button>().onClick.AddListener (OnClick);
		}

		void OnDestroy()
		{
			TPCStaticActionListner.OnAddAction -= AddTPCAction;
			TPCStaticActionListner.OnRemoveAction -= RemoveTPCAction;
		}

		void OnClick()
		{
			if (AttackAction != null)
			{
				AttackAction.StartAction ();
			}
		}

		void AddTPCAction(TPCAbstractAction action)
		{
			// A later matching action replaces the earlier one.
			if (action.ActionType == TPCActionTypes.attack && (action as TPCActionAttack).AttackType == _attackType)
			{
				AttackAction = action as TPCActionAttack;
			}
		}
		void RemoveTPCAction(TPCAbstractAction action)
		{
			if (AttackAction == action)
			{
				AttackAction = null;
			}
		}
	}
}
