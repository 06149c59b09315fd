/*
 * Describes a move-to-point request with target position, final facing, speed and an absolute
 * deadline; OnComplite is a public callback field for whatever runs the move to invoke.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class AutoMoveTarget
    {
        public System.Action<bool> OnComplite;
        
        private Vector3 _endPoint = Vector3.zero;
        private Vector3 _endForward = Vector3.forward;
        private float _speed = 1;
        private float _breakTime = 3;

        public AutoMoveTarget(Vector3 endPoint, Vector3 endForward, float speed = 0.5f, float maxTime = 2)
        {
            _endPoint = endPoint;
            _endForward = endForward; 
            _speed = speed;
            // Stored as an absolute game time, not a duration: created at Time.time 10 with the
            // default maxTime 2, BreakTime is 12.
            _breakTime = Time.time + maxTime;
        }

        public Vector3 EndPoint
        {
            get{ return _endPoint;}
        }

        public Vector3 EndForward
        {
            get{ return _endForward;}
        }

        public float Speed
        {
            get{ return _speed;}
        }

        public float BreakTime
        {
            get{ return _breakTime;}
        }

        
    }
}
