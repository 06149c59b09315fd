using UnityEngine;

namespace TPC_Controller
{
    /// <summary>
    /// Active while the character lives, and parent of everything it does. It takes damage, turns
    /// the character into a ragdoll on death, and runs the timers of the human's interactions.
    /// </summary>
    public class TPCAbilityAlive : TPCAbstractAbility
    {
        public TPCAbilityAlive(DataTPC data) : base(data) { }

        public override int Codition()
        {
            if (_tpcData.AbilityActivData.IsAlive)
                return 20;
            return 0;
        }

        protected override void Start()
        {
            AddTPCAction(new TPCActionAbilityManager(_tpcData.AbilityActivData));
            AddTPCAction(new TPCActionOnDamage(OnDamage));
            AddTPCAction(new TPCActionOnStartUniversal(RagdollToDead, TPCActionTypes.ragdollToDead));
        }

        protected override void FixedUpdate(float deltaTime)
        {
            _tpcData.HumanInteractiveObject.Update(deltaTime);
        }

        private void OnDamage(DamageParameters damage)
        {
            AddTPCEvent(new TPCEvent(TPCEventTypes.damaging, damage));
            AddTPCEvent(new TPCEvent(TPCEventTypes.damageRecive, damage.Value));
        }

        /// <summary>
        /// The animated body stops where it is and the other bodies of the character are let go.
        /// </summary>
        private void RagdollToDead()
        {
            _tpcData.AbilityActivData.IsAlive = false;
            _tpcData.CurrentRagdollState = DataTPC.RagdollState.dead;
            _tpcData.AnimatorTPC.enabled = false;
            _tpcData.RigidbodyTPC.isKinematic = true;
            foreach (Rigidbody body in _tpcData.TransformTPC.GetComponentsInChildren<Rigidbody>())
                if (body != _tpcData.RigidbodyTPC)
                    body.isKinematic = false;
        }
    }
}
