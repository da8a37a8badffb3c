using System.Timers;
using System.Diagnostics;

namespace ZalraRex
{
    /// <summary>
    /// Puffer switches an output on for a set time and then off again.
    /// </summary>
    public class Puffer : IPuffer
    {
        private OutputPoint _puffOutput;
        private System.Timers.Timer _puffTmr;
        private string _name;

        /// <summary>
        /// Initializes a new instance of the Puffer class.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="PuffOutput"></param>
        /// <param name="PuffTimeMS"></param>
        public Puffer(string Name, OutputPoint PuffOutput, int PuffTimeMS)
        {
            _name = Name;
            _puffOutput = PuffOutput;
            // The interval is in milliseconds. System.Timers.Timer throws if it is zero or
            // negative.
            _puffTmr = new System.Timers.Timer(PuffTimeMS);
            // Elapsed runs on a thread-pool thread, so PufferEvent handlers are not on the UI
            // thread.
            _puffTmr.Elapsed += new ElapsedEventHandler(_puffTmr_Elapsed);
        }

        public Puffer(string Name, OutputPoint PuffOutput)
        {
            _name = Name;
            _puffOutput = PuffOutput;
            // Uses the Timer's default interval of 100 ms until StartPuff(int) sets another.
            _puffTmr = new System.Timers.Timer();
            _puffTmr.Elapsed += new ElapsedEventHandler(_puffTmr_Elapsed);
        }

        /// <summary>
        /// event that fires off when the puffer has finished puffing.
        /// </summary>
        public event EnhancedEventHandler PufferEvent;


        /// <summary>
        /// switches the output off, stops the timer and emits the PufferEvent.
        /// </summary>
        private void _puffTmr_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer auto-resets by default, so disabling it here makes each puff fire only
            // once.
            _puffOutput.Off = true;
            //close the puffer
            _puffTmr.Enabled = false;
            new TraceEntry("Puffer Done", TraceLevel.Info, _name);
            if (PufferEvent != null)
            {
                PufferEvent(new EventParams(_name, "Puff Complete"));
            }
        }

        /// <summary>
        /// Causes the puffer to puff once 
        /// </summary>
        public void StartPuff()
        {
            new TraceEntry(string.Format("Starting Puffer for: {0} MS", _puffTmr.Interval), TraceLevel.Info, _name);
            _puffOutput.On = true;

            _puffTmr.Enabled = true;
        }

        /// <summary>
        /// Causes the puffer to puff once for the given time
        /// </summary>
        public void StartPuff(int PuffTimeMS)
        {

            // A zero or negative time leaves the output and the stored interval untouched.
            if (PuffTimeMS > 0)
            {
                new TraceEntry(string.Format("Starting Puffer for: {0} MS", PuffTimeMS), TraceLevel.Info, _name);
                // This interval persists, so later StartPuff() calls reuse it.
                _puffTmr.Interval = PuffTimeMS;
                _puffOutput.On = true;

                _puffTmr.Enabled = true;
            }
            else
            {
                new TraceEntry("Not Starting Puffer", TraceLevel.Info, _name);
            }
            
        }

        /// <summary>
        /// Stops the puffer prior to finishing.
        /// </summary>
        public void StopPuff()
        {
            new TraceEntry("Puffer Stopping", TraceLevel.Info, _name);
            _puffOutput.Off = true;

           
            // Stopping early does not raise PufferEvent.
            _puffTmr.Enabled = false;
        }


        /// <summary>
        /// Returns the name of the Puffer.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the puffer output.
        /// </summary>
        public OutputPoint PuffOutput
        {
            get { return _puffOutput; }
        }
    }
}
