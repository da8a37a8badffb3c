namespace ZalraRex
{
    /// <summary>
    /// A state machine's status for an indicator: what it is doing, its state, and the colour to show.
    /// </summary>
    public class StatusIndicatorUpdateEventArgs
    {
        private string _description;
        private string _status;
        private StatusIndicator.Colors _color;

        public StatusIndicatorUpdateEventArgs(string Description, string Status, StatusIndicator.Colors Color)
        {
            _description = Description;
            _status = Status;
            _color = Color;
        }

        public string Description { get { return _description; } }
        public string Status { get { return _status; } }
        public StatusIndicator.Colors Color { get { return _color; } }
    }
}
