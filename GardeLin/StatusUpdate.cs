/*
 * Holds the latest status text and colour and notifies subscribers when they change. RaiseStatus
 * stores both values first, then fires the event with them, and UpdateInfo lets a late subscriber
 * read the current state without waiting for the next change.
 */
#region

using System;

#endregion

namespace GardeLin
{
    public class StatusUpdate : ZalraRex.IStatusUpdater
    {
        public string Status = "Not Ready";
        public ZalraRex.StatusIndicator.Colors StatusColor = ZalraRex.StatusIndicator.Colors.Red;
        private ZalraRex.StatusIndicatorUpdate statusIndicatorUpdateEvent;

        public event ZalraRex.StatusIndicatorUpdate StatusIndicatorUpdateEvent
        {
            add
            {
                // Delegate.Combine and Remove keep a multicast list; removing a handler not in it
                // leaves the list unchanged.
                statusIndicatorUpdateEvent = (ZalraRex.StatusIndicatorUpdate) Delegate.Combine(
                    statusIndicatorUpdateEvent, value);
            }
            remove
            {
                statusIndicatorUpdateEvent = (ZalraRex.StatusIndicatorUpdate) Delegate.Remove(
                    statusIndicatorUpdateEvent, value);
            }
        }

        public void RaiseStatus(string NewStatus, ZalraRex.StatusIndicator.Colors NewColor)
        {
            Status = NewStatus;
            StatusColor = NewColor;
            // With no subscribers the fields are still updated, so UpdateInfo reflects the new
            // state.
            if (statusIndicatorUpdateEvent != null)
                statusIndicatorUpdateEvent(new ZalraRex.StatusIndicatorUpdateArgs(Status, StatusColor));
        }

        public ZalraRex.StatusIndicatorUpdateArgs UpdateInfo
        {
            get { return new ZalraRex.StatusIndicatorUpdateArgs(Status, StatusColor); }
        }
    }
}
