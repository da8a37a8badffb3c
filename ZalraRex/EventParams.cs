namespace ZalraRex
{
    /// <summary>
    /// Base event arguments always have IsError false. Only the two error subclasses set it to
    /// true.
    /// </summary>
    public class EventParams : IEventArgs
    {
        protected string _sender;
        protected string _description;
        protected bool _isError;

        public EventParams()
        {
            _sender = string.Empty;
            _description = string.Empty;
            _isError = false;
        }

        public string Sender
        {
            get
            {
                return _sender;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public bool IsError
        {
            get
            {
                return _isError;
            }
        }

        public EventParams(string Sender, string Description)
        {
            _sender = Sender;
            _description = Description;
            _isError = false;
        }
    }

    #region Error Event Argument

    /// <summary>
    /// Error Event Argument
    /// </summary>
    public class ErrorEventArgs : EventParams, IEventArgs
    {
        /// <summary>
        /// User Sends Sending Device and Error Description
        /// </summary>
        public ErrorEventArgs(string Sender, string Description)
        {
            // The parameterless base constructor runs first and sets empty values, which these
            // assignments replace.
            _sender = Sender;
            _description = Description;
            _isError = true;
        }
    }//end class ErrorEventArgs

    #endregion

    #region Error Event Argument - With Tracing

    /// <summary>
    /// Error Event Argument - Writes to a Trace
    /// </summary>
    public class TracingErrorEventArgs : EventParams, IEventArgs
    {
        /// <summary>
        /// User Sends Sending Device and Error Description
        /// </summary>
        public TracingErrorEventArgs(string Sender, string Description)
        {
            _sender = Sender;
            _description = Description;
            _isError = true;
            // Creating this object writes one Error trace entry per instance under Sender.
            // ErrorEventArgs writes none.
            new TraceEntry(Description, System.Diagnostics.TraceLevel.Error, Sender);
        }
    }//end class TracingErrorEventArgs

    #endregion
}
