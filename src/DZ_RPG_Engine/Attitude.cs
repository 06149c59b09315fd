/*
 * A mutable pair of fear and respect values, both defaulting to 0; Memory keeps these per
 * character and per fraction.
 */
using UnityEngine;

namespace DZ_RPG_Engine
{
    /// <summary>
    /// As a struct it is copied on assignment, so changing a value read from a dictionary leaves
    /// the stored one unchanged.
    /// </summary>
    public struct Attitude
    {
        private float _fear;
        private float _respect;

        public Attitude(float fear = 0, float respect = 0)
        {
            _fear = fear;
            _respect = respect;
        }

        public float Fear
        {
            get { return _fear; }
            set { _fear = value; }
        }

        public float Respect
        {
            get { return _respect; }
            set { _respect = value; }
        }
    }
}
