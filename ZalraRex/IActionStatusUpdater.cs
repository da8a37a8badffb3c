namespace ZalraRex
{
    /// <summary>
    /// A status source whose indicator is a button; a click calls StatusUpdateAction.
    /// </summary>
    public interface IActionStatusUpdater : IStatusUpdater
    {
        void StatusUpdateAction();
    }
}
