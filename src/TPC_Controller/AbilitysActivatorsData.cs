/*
 * Holds two flags, both starting true, that DataTPC creates per character and
 * TPCActionAbilityManager hands to handlers to read or change.
 */
namespace TPC_Controller
{
    public class AbilitysActivatorsData
    {
        private bool _isAlive = true;
        private bool _canMeleeAttack = true;

        public bool IsAlive
        {
            set{_isAlive = value;}
            get{return _isAlive;}
        }

        public bool CanMeleeAttack
        {
            set{_canMeleeAttack = value;}
            get{return _canMeleeAttack;}
        }
    }
}
