namespace TPC_Controller
{
    public enum TPCEventTypes
    {
        visibleItems,
        avalibleInteractions,
        activeInteractions,
        damaging,
        damageRecive
    }
}
