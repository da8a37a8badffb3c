using System;
using System.Diagnostics;

namespace ZalraRex
{
    /// <summary>
    /// One trace record. Creating it hands it to the listeners of System.Diagnostics.Trace, where
    /// DebugTraceListener filters it by EntryLevel and Device.
    /// </summary>
    public class TraceEntry
    {
        private DateTime _time;
        private string _message;
        private TraceLevel _entryLevel;
        private string _device;

        public TraceEntry(string Message, TraceLevel Level, string Device)
        {
            _time = DateTime.Now;
            _message = Message;
            _entryLevel = Level;
            _device = Device ?? string.Empty;
            Trace.WriteLine(this);
        }

        /// <summary>
        /// As above, with the message prefixed by the calling class's name.
        /// </summary>
        public TraceEntry(string Message, TraceLevel Level, Type Caller, string Device)
            : this(Caller.Name + ": " + Message, Level, Device)
        {
        }

        public DateTime Time { get { return _time; } }
        public string Message { get { return _message; } }
        public TraceLevel EntryLevel { get { return _entryLevel; } }
        public string Device { get { return _device; } }

        public override string ToString()
        {
            return string.Format("{0:HH:mm:ss.fff} {1} [{2}] {3}", _time, _entryLevel, _device, _message);
        }
    }
}
