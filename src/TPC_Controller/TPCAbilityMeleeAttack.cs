using TPC_Controller.PelveDor;

namespace TPC_Controller
{
    /// <summary>
    /// Offers an attack of each type while the character may attack and holds a melee weapon in a
    /// hand: block starts a BlockInteraction, the others an AttackInteraction of that type.
    /// </summary>
    public class TPCAbilityMeleeAttack : TPCAbstractAbility
    {
        private MeleeWeapon _weapon;

        public TPCAbilityMeleeAttack(DataTPC data) : base(data) { }

        public override int Codition()
        {
            if (_tpcData.AbilityActivData.CanMeleeAttack && WeaponInHand() != null)
                return 10;
            return 0;
        }

        protected override void Start()
        {
            _weapon = WeaponInHand();
            foreach (TPCActionAttack.AttackTypes type in System.Enum.GetValues(typeof(TPCActionAttack.AttackTypes)))
                AddTPCAction(new TPCActionAttack(() => Attack(type), type));
        }

        private MeleeWeapon WeaponInHand()
        {
            foreach (Interaction interaction in _tpcData.HumanInteractiveObject.ActiveInteractions)
            {
                HoldInteraction hold = interaction as HoldInteraction;
                if (hold != null && hold.SubmessiveObject is MeleeWeapon &&
                    (hold.TakingType == TakingTypes.inRightHand || hold.TakingType == TakingTypes.inLeftHand || hold.TakingType == TakingTypes.inBothHands))
                    return hold.SubmessiveObject as MeleeWeapon;
            }
            return null;
        }

        /// <summary>
        /// A swing or block still running is not started again.
        /// </summary>
        private void Attack(TPCActionAttack.AttackTypes attackType)
        {
            Human human = _tpcData.HumanInteractiveObject;
            foreach (Interaction interaction in human.ActiveInteractions)
                if (interaction is AttackInteraction || interaction is BlockInteraction)
                    return;
            if (attackType == TPCActionAttack.AttackTypes.block)
                new BlockInteraction(human, _weapon).Start();
            else
                new AttackInteraction(human, _weapon, attackType).Start();
        }
    }
}
