/*
 * Walks a character along a NavMesh path to Point, so Point must be set before Start. Start snaps
 * Point to the nearest NavMesh position within 50 units and stores the path corners. Every 0.1 s
 * Update then steers toward the current corner and moves on to the next one once it is within 0.5
 * units. The job completes with true after the last corner and breaks when no position or path is
 * found.
 */
using UnityEngine;
using UnityEngine.AI;
using TPC_Controller.PelveDor;
namespace TPC_Controller.AI
{
	public class MoveToPointAIJob : AbstractAIJob
	{
		private TPCActionMoveInput _moveAction;
		private Vector3 _point;
		private Vector3[] _path;
		private float updateInterval = 0.1f;
		private float nextTimeUpdate;
		private int _currentPointOnPath;
		private float _speed = 0.5f;

		public MoveToPointAIJob()
		{

		}

		public Vector3 Point
		{
			get
			{
				return _point;
			}
			set
			{
				_point = value;
			}
		}
		public override void Update (float deltaTime)
		{
			if (Time.time < nextTimeUpdate)
			{
				return;
			}
			nextTimeUpdate = Time.time + updateInterval;
			// An empty corner list means there is no usable path.
			if (_path.Length == 0)
			{
				Break ();
				return;
			}
			if (_currentPointOnPath >= _path.Length)
			{
				Complite (true);
				return;
			}
			Vector3 direction = _aiController.transform.InverseTransformPoint(_path[_currentPointOnPath]);
			// A sqrMagnitude below 0.25 means closer than 0.5 units; steering toward the next
			// corner starts on the next tick.
			if (direction.sqrMagnitude < 0.25f)
			{
				_currentPointOnPath++;
				return;
			}
			if (_moveAction == null)
			{
				return;
			}
			// E.g. a corner at local (3, 0, 4) normalizes to (0.6, 0, 0.8), giving ForwardAxis 0.4
			// and TurnAxis and StrafeAxis 0.6; a corner behind gives a negative ForwardAxis.
			_moveAction.ForwardAxis = direction.normalized.z * _speed;
			if (direction.z > 0)
			{
				_moveAction.TurnAxis = direction.normalized.x;
				_moveAction.StrafeAxis = direction.normalized.x;
			} 
			else 
			{
				_moveAction.StrafeAxis = 0;
				if (direction.x > 0)
				{
					_moveAction.TurnAxis = 1;
				} 
				else 
				{
					_moveAction.TurnAxis = -1;
				}
			}
		}
		public override void Start (AIController aiController)
		{
			base.Start (aiController);
			CalculatePath (Point);
		}
		void CalculatePath(Vector3 point)
		{
			NavMeshHit hit;
			if (NavMesh.SamplePosition (Point, out hit, 50f, NavMesh.AllAreas))
			{
				Point = hit.position;
				NavMeshPath path = new NavMeshPath ();
				NavMesh.CalculatePath (_aiController.transform.position, Point, NavMesh.AllAreas, path);
				_path = path.corners;
				_currentPointOnPath = 0;
			}
			else
			{
				_path = null;
				Break();
			}
		}
		public override void Complite(bool result)
		{
			base.Complite(result);
			if (_moveAction != null)
			{
				_moveAction.ForwardAxis = 0;
				_moveAction.TurnAxis = 0;
				_moveAction.StrafeAxis = 0;
			}
		}

		public override void AddTPCAction (TPCAbstractAction action)
		{
			if (action is TPCActionMoveInput)
			{
				_moveAction = action as TPCActionMoveInput;
			}
		}
		public override void RemoveTPCAction (TPCAbstractAction action)
		{
			if (action == _moveAction)
			{
				_moveAction = null;
			}
		}

	}
}
