/*
 * Filters traced objects by severity and device, handing matching TraceEntry objects to the IDebug
 * owner's Log. Plain string writes are dropped.
 */
using System;
using System.Diagnostics;

namespace ZalraRex
{
    public class DebugTraceListener : TraceListener
    {
        private IDebug _parent;
        /// <summary>
        /// Starts at Error, so until CurrentLevel is raised, only Error (or Off) entries reach the
        /// owner.
        /// </summary>
        private TraceLevel _currentLevel = TraceLevel.Error;
        private string _device = String.Empty;

        public DebugTraceListener(IDebug Parent, string Device)
            : base()
        {
            _parent = Parent;
            _device = Device;
            Name = Device;
        }

        public override void WriteLine(object o)
        {
            if (o is TraceEntry)
            {
                TraceEntry m = o as TraceEntry;
                // TraceLevel grows with verbosity (Off 0 to Verbose 4), so an entry passes when
                // its level is at or below the listener's. For example, at Info (3) a Warning (2)
                // entry passes and a Verbose (4) one is dropped.
                if ((int)_currentLevel >= (int)(m.EntryLevel)) // reverse order
                {
                    // check for exact matches and for messages going to 'System'
                    if (_parent.Designation == "System" ||
                        m.Device.Equals(_device, StringComparison.CurrentCultureIgnoreCase))
                        _parent.Log = m;

                }
            }
        }

        public TraceLevel CurrentLevel
        {
            get { return _currentLevel; }
            set { _currentLevel = value; }
        }

        /// <summary>
        /// String writes are ignored; only TraceEntry objects sent through WriteLine(object) are
        /// forwarded.
        /// </summary>
        public override void Write(string message) { }
        public override void WriteLine(string message) { }

    } // End DebugTraceListener
}
