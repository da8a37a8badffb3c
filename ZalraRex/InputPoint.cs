namespace ZalraRex
{
    /// <summary>
    /// Class for creating an input point.
    /// </summary>
    public class InputPoint : IOPoint
    {
        #region members

        private int _handle;

        #endregion

        #region constructor

        /// <summary>
        /// This chains with handle 0.
        /// </summary>
        public InputPoint(int address, string name, string label, bool invert)
            : this(address, name, label, 0)
        {
            _invert = invert;
        }

        public InputPoint(int address, string name, string label, bool invert,int handle):this(address,name,label,handle)
        {
            _invert = invert;
            
        }
        public InputPoint(int address, string name, string label,int handle)
        {
            this._address = address;
            this._name = name;
            this._label = label;
            _handle = handle;
        }
        /// <summary>
        /// Handle stays 0 and invert stays false.
        /// </summary>
        public InputPoint(int address, string name, string label)
        {
            this._address = address;
            this._name = name;
            this._label = label;
        }
        /// <summary>
        /// allows the specification of the initial input state
        /// </summary>
        /// <param name="initialState"></param>
        /// <param name="address"></param>
        /// <param name="name"></param>
        /// <param name="label"></param>
        /// <param name="handle"></param>
        public InputPoint(bool initialState, int address, string name, string label, int handle)
            : this(address, name,label,handle)
        {
            // The initial state is stored as the logical state and is not inverted.
            this._state = initialState;

        }
        /// <summary>
        /// allows the specification of the initial input state and inversion
        /// </summary>
        /// <param name="initialState"></param>
        /// <param name="address"></param>
        /// <param name="name"></param>
        /// <param name="label"></param>
        /// <param name="invert"></param>
        /// <param name="handle"></param>
        public InputPoint(bool initialState, int address, string name, string label, bool invert, int handle)
            : this(address,name,label,invert,handle)
        {
            // invert is already set by the chained constructor, but initialState is stored without
            // being flipped. It is taken as the logical state.
            this._state = initialState;
        }
        #endregion

        #region Events
        public event ReadInputBack ReadBack;

        #endregion

        #region Methods

        /// <summary>
        /// The state of the input.  True is Closed
        /// </summary>
        public bool State
        {
            get
            {
                // This is the logical state, after any inversion applied in
                // UpdateStateFromController.
                return this._state;
            }
        }
        /// <summary>
        /// Same as state property
        /// </summary>
        public bool On
        {
            get
            {
                return this._state;
            }
        }
        /// <summary>
        /// Same as !state(true if the state is false)
        /// </summary>
        public bool Off
        {
            get
            {
                return !this._state;
            }
        }
        /// <summary>
        /// returns the state of the input (in case of an inverted input
        /// true = closed = card energized)
        /// </summary>
        public bool NonInvertedState
        {
            get
            {
                // This undoes the inversion from UpdateStateFromController to give the level the
                // controller reported.
                if (_invert)
                    return !this._state;
                return this._state;

            }
        }
        
        /// <summary>
        /// creates an event of ReadInputBack. Should be caught by something that emulates the Read from the controller.
        /// </summary>
        public void Read()
        {

            if (ReadBack != null)
            {
                // This reports the raw controller level, the same value as NonInvertedState.
                ReadBack(this._address, this._invert?!_state:_state, _name);
            }
        }
        public int Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }
        #endregion
    }
}
