/*
 * Shows trace entries in a list box, fed by one DebugTraceListener per device name through the Log
 * setter. Each entry is filtered against the extra device list, posted to the UI thread with
 * BeginInvoke, and the oldest lines are trimmed to NumberOfLinesInLog. Listeners join the global
 * Trace.Listeners collection when set up and leave it on dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZalraRex
{
    /// <summary>
    /// A log view for trace entries. Each SetupTraceListener call registers a DebugTraceListener
    /// that hands this control the entries of one device at or below its level; the level box
    /// changes the level of them all.
    /// </summary>
    public class DebugLoggerControl : UserControl, IDebug
    {
        private ComboBox comboBoxLevel;
        private ListBox listBoxLog;
        private List<DebugTraceListener> _listeners = new List<DebugTraceListener>();
        /// <summary>
        /// Matched as substrings of each entry's Device, and locked because the Log setter reads it
        /// from the tracing thread.
        /// </summary>
        private List<string> _extraDevices = new List<string>();
        private bool _extraDevicesOnly;
        private string _designation = string.Empty;
        /// <summary>
        /// Once the list holds more lines than this, the oldest are removed.
        /// </summary>
        private int _numberOfLinesInLog = 1000;

        public DebugLoggerControl()
        {
            listBoxLog = new ListBox();
            listBoxLog.Dock = DockStyle.Fill;
            listBoxLog.IntegralHeight = false;
            listBoxLog.HorizontalScrollbar = true;
            comboBoxLevel = new ComboBox();
            comboBoxLevel.Dock = DockStyle.Top;
            comboBoxLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (TraceLevel level in Enum.GetValues(typeof(TraceLevel)))
                comboBoxLevel.Items.Add(level);
            comboBoxLevel.SelectionChangeCommitted += new EventHandler(comboBoxLevel_SelectionChangeCommitted);
            Controls.Add(listBoxLog);
            Controls.Add(comboBoxLevel);
        }

        #region Public Methods
        public void SetupTraceListener(string Name, TraceLevel Level)
        {
            SetupTraceListener(Name, Level, false);
        }

        /// <summary>
        /// Registers (or re-levels) the listener for Name. The first name set up is this log's
        /// designation. Once devices are added through AddExtraDevices, or with ExtraDevicesOnly,
        /// only their entries are shown.
        /// </summary>
        public void SetupTraceListener(string Name, TraceLevel Level, bool ExtraDevicesOnly)
        {
            // Only the first call sets the designation, and later names leave it unchanged.
            if (_designation == string.Empty)
                _designation = Name;
            // Each call overwrites this flag, so the last call decides it for the whole log.
            _extraDevicesOnly = ExtraDevicesOnly;
            // Because the lookup is by name, repeating a name only changes that listener's level
            // and never adds a second listener to Trace.Listeners.
            DebugTraceListener listener = _listeners.Find(l => l.Name == Name);
            if (listener == null)
            {
                listener = new DebugTraceListener(this, Name);
                _listeners.Add(listener);
                Trace.Listeners.Add(listener);
            }
            listener.CurrentLevel = Level;
            comboBoxLevel.SelectedItem = Level;
        }

        public void AddExtraDevices(string Device)
        {
            lock (_extraDevices)
                _extraDevices.Add(Device);
        }

        public void RemoveDevice(string Device)
        {
            lock (_extraDevices)
                _extraDevices.Remove(Device);
        }
        #endregion

        #region Properties
        public int NumberOfLinesInLog
        {
            get { return _numberOfLinesInLog; }
            set { _numberOfLinesInLog = value; }
        }

        public bool ShowLoggingLevelSelection
        {
            get { return comboBoxLevel.Visible; }
            set { comboBoxLevel.Visible = value; }
        }

        public string Designation { get { return _designation; } }

        /// <summary>
        /// Called from the tracing thread; the line is added on the UI thread.
        /// </summary>
        public TraceEntry Log
        {
            set
            {
                // With ExtraDevicesOnly set and an empty list, Exists finds nothing and every
                // entry is dropped. Contains also means a device "Axis" matches entries from
                // "Axis2".
                if (_extraDevicesOnly || _extraDevices.Count > 0)
                {
                    lock (_extraDevices)
                        if (!_extraDevices.Exists(d => value.Device.Contains(d)))
                            return;
                }
                // Without a window handle BeginInvoke cannot run, so entries that arrive before
                // the control is shown or after disposal are dropped.
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(new LogDebugWindowDelegate(AddLine), value);
            }
        }
        #endregion

        private void AddLine(TraceEntry trace)
        {
            listBoxLog.Items.Add(trace.ToString());
            while (listBoxLog.Items.Count > _numberOfLinesInLog)
                listBoxLog.Items.RemoveAt(0);
            // Scrolls so the newest line stays in view.
            listBoxLog.TopIndex = listBoxLog.Items.Count - 1;
        }

        private void comboBoxLevel_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // A committed selection replaces the level of every listener, including levels set per
            // name.
            foreach (DebugTraceListener listener in _listeners)
                listener.CurrentLevel = (TraceLevel)comboBoxLevel.SelectedItem;
        }

        protected override void Dispose(bool disposing)
        {
            // Removing these from the global collection stops disposed controls from receiving
            // entries.
            foreach (DebugTraceListener listener in _listeners)
                Trace.Listeners.Remove(listener);
            base.Dispose(disposing);
        }
    }
}
