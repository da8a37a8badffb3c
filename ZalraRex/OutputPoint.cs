using System.Xml;


using System.Xml.Serialization;

namespace ZalraRex
{
    /// <summary>
    /// Class for creating an output point.
    /// </summary>
    public class OutputPoint : IOPoint
    {
        #region members
        private int _handle;
        #endregion
        public event WriteOutputBack WriteBack;

        #region constructor
        public OutputPoint(int address, string name, string label, bool InitialState)
        {   
            _address = address;
            _name = name;
            _label = label;
            _state = InitialState;
            // _state already equals InitialState, so a later State set to the same value writes
            // nothing. A listener attached after construction must read State to bring the
            // hardware in line.
            this.WriteState(InitialState);
        }
        public OutputPoint(int address, string name, string label, bool InitialState, int handle):this(address,name,label,InitialState)
        {
            _handle = handle;
        }
        /// <summary>
        /// The label defaults to the name.
        /// </summary>
        public OutputPoint(int address, string name, bool InitialState)
            : this(address, name, name, InitialState)
        {
        }
        public OutputPoint(int address, string name)
            : this(address, name, name, false)
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// The state of this output point.  Changing this value 
        /// will change the output point state to the outside world.
        /// </summary>
        public bool State
        {
            // This only raises WriteBack. _state changes only when the controller reports back
            // through UpdateStateFromController. Until then, repeated sets of the new value each
            // raise WriteBack again.
            set { if (value != _state) WriteState(value); }
            get { return _state; }
        }
        /// <summary>
        /// Another name for State.  True is the output is conducting
        /// to ground throug the opposite velocity output
        /// </summary>
        public bool On
        {
            get { return _state; }
            set { State = value; }
        }
        /// <summary>
        /// Opposite of state. true = output pin is open
        /// </summary>
        public bool Off
        {
            get { return !_state; }
            set { State = !value; }
        }
        public int Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }
        /// <summary>
        /// Changes the state of the Point to on.
        /// </summary>
        public void TurnOn()
        {
            this.State = true;
        }

        /// <summary>
        /// Changes the state of the Point to off.
        /// </summary>
        public void TurnOff()
        {
            this.State = false;
        }
        private void WriteState(bool state)
        {
            // Without a WriteBack subscriber, a state change goes nowhere.
            if (WriteBack != null)
            {
                WriteBack(_address, state, _name);
            }
        }

        #endregion

    }
}
