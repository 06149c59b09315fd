/*
 * Holds per-character AI state for handlers and jobs to read and write: the character's transform,
 * its available actions, targets to attack or take, a strafe phase, the visible items and vectors
 * toward the target.
 */
using UnityEngine;
using TPC_Controller.PelveDor;
namespace TPC_Controller.AI
{
	public class AiControllerData
	{

		private Transform _transform;
		/// <summary>
		/// The getter returns this same list instance, so callers change it in place.
		/// </summary>
		private System.Collections.Generic.List<TPCAbstractAction> _avalibleActions = new System.Collections.Generic.List<TPCAbstractAction>();
		public float strafePhase = 0;
		public Transform attackTarget;
		public TakebleObject targetForTake;
		private IVisibleItem[] _visibleItems = new IVisibleItem[0];
		public Vector3 vectorToTarget;
		public Vector3 normalToTarget;
		public AiControllerData(Transform transform)
		{
			_transform = transform;
		}

		public System.Collections.Generic.List<TPCAbstractAction> AvalibleActions
		{
			get
			{
				return _avalibleActions;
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
