/*
 * Action of type abilityManager that gives handlers a character's shared AbilitysActivatorsData to
 * read or change; starting it does nothing.
 */
using UnityEngine;


namespace TPC_Controller
{
    public class TPCActionAbilityManager : TPCAbstractAction
    {
        private AbilitysActivatorsData _abilityActivData;

        public TPCActionAbilityManager(AbilitysActivatorsData abilityActivData)
        {
            _abilityActivData = abilityActivData;
			_actionType = TPCActionTypes.abilityManager;
        }

        public AbilitysActivatorsData AbilityActivData
        {
            get { return _abilityActivData; }
        }
    }
}
