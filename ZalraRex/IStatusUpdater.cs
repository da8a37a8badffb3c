namespace ZalraRex
{
    /// <summary>
    /// A source of status that a StatusIndicator shows: the current state and its changes.
    /// </summary>
    public interface IStatusUpdater
    {
        StatusIndicatorUpdateArgs UpdateInfo { get; }
        event StatusIndicatorUpdate StatusIndicatorUpdateEvent;
    }
}
