/*
 * Bundles one hit: the interactive object that dealt it, the damage amount and the hit direction.
 * Values are set once in the constructor and only read afterward.
 */
using TPC_Controller.PelveDor;
using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Parameters of received damage.
    /// </summary>
    public class DamageParameters
    {
        private InteractiveObject _source;
        private float _value;
        private Vector3 _vector;

        public DamageParameters(InteractiveObject source, float value, Vector3 vector)
        {
            _source = source;
            _value = value;
            _vector = vector;
        }

        public InteractiveObject Source
        {
            get{ return _source;}
        }

        public float Value
        {
            get{ return _value;}
        }

        public Vector3 Vector
        {
            get{ return _vector;}
        }
    }
}
