/*
 * Reports priority 15 whenever the character is not connected to another body; its per-step work
 * is empty.
 */
using UnityEngine;

namespace TPC_Controller
{
    public class TPCAbilityFreeMoving : TPCAbstractAbility
    {
        public TPCAbilityFreeMoving(DataTPC data) : base(data) {}
        public override int Codition()
        {
            if (_tpcData.ConnectedToOtherBody == null)
                return 15;
            else
                return 0;
        }

        protected override void FixedUpdate(float deltaTime)
        {
        }
    }
}
