namespace TPC_Controller
{
    /// <summary>
    /// Receives a character's actions as its abilities offer and withdraw them, and its events.
    /// </summary>
    public interface ITPCActionsHandler
    {
        void AddTPCEvent(TPCEvent tpcEvent);
        void AddTPCAction(TPCAbstractAction action);
        void RemoveTPCAction(TPCAbstractAction action);
    }
}
