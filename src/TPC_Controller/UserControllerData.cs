/*
 * Shared state for a player's input handlers: the character's transform, the visible items, and a
 * look target that is also pushed to the scene's CameraTurner.
 */
using UnityEngine;
using TPC_Controller.PelveDor;
namespace TPC_Controller
{
	public class UserControllerData
	{
		private Transform _lookTarget;
		private Transform _transform;
		private IVisibleItem[] _visibleItems = new IVisibleItem[0];
		public UserControllerData(Transform transform)
		{
			_transform = transform;
		}

		public Transform LookTarget
		{
			get
			{
				return _lookTarget;
			}
			set
			{
				_lookTarget = value;
				// Looks up the CameraTurner on every set, so one must exist in the scene.
				Object.FindObjectOfType<CameraTurner> ().LookTarget = value;
			}
		}

		public Transform TPC_Transform
		{
			get
			{
				return _transform;
			}
		}

		public IVisibleItem[] VisibleItems
		{
			get
			{
				return _visibleItems;
			}
			set
			{
				_visibleItems = value;
			}
		}
	}
}
