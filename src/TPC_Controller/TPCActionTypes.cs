namespace TPC_Controller
{
    public enum TPCActionTypes
    {
        move,
        inputJump,
        attack,
        damageRecive,
        getVisibleItems,
        getActiveInteractions,
        getAvalibleInteractions,
        ragdollToDead,
        abilityManager
    }
}
