using System.Collections.Generic;

namespace ZalraRex
{
    /// <summary>
    /// This holds the input and output point lists. Every lookup returns the first match in list
    /// order and raises IOError when nothing matches.
    /// </summary>
    public class IOPoints
    {
        #region Members
        ItemList<OutputPoint> _OutputPoints;
        ItemList<InputPoint> _InputPoints; 
        #endregion
        #region Events
        /// <summary>
        /// Error Event for Errors that occur in the IO Points
        /// </summary>
       public event EnhancedEventHandler IOError;    
	    #endregion
        #region Constructors
        /// <summary>
        /// Constructor for IOPoints
        /// </summary>
        public IOPoints()
        {
            _OutputPoints = new ItemList<OutputPoint>();
            _InputPoints = new ItemList<InputPoint>();
        }
        #endregion
        #region Properties
        /// <summary>
        /// returns List of output points
        /// </summary>
        public ItemList<OutputPoint> OutputPoints { get { return _OutputPoints; } }
        /// <summary>
        /// returns list of input points
        /// </summary>
        public ItemList<InputPoint> InputPoints { get { return _InputPoints; } }
        #endregion
        #region Methods

        /// <summary>
        /// Returns the input point by name.  If there are errors from within the method, an event will be created and null will be returned.     
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public InputPoint GetInput(string name)
        {
            foreach (InputPoint IP in _InputPoints)
            {
                // The string comparison is ordinal and case-sensitive. A point is matched on Name
                // or Label, so a name equal to an earlier point's label returns that earlier
                // point.
                if ((IP.Name == name)||(IP.Label == name))
                {
                    return IP;
                }
            }
            // Null is returned whether or not anyone handles IOError, so callers must check for
            // null.
            if (IOError != null)
                this.IOError(new TracingErrorEventArgs("IO", "Input point: " + name + " cannot be found.  Please check connections."));
            return null;

        }
        /// <summary>
        /// Returns the input point by address.  If there are errors from within the method, an event will be created and null will be returned.
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public InputPoint GetInput(int address)
        {
            foreach (InputPoint IP in _InputPoints)
            {
                // When addresses are duplicated, only the first point with that address is ever
                // returned.
                if (IP.Address == address)
                {
                    return IP;
                }
            }
            if (IOError != null)
                this.IOError(new TracingErrorEventArgs("IO", "Input point at address: " + address.ToString() + " cannot be found.  Please check connections."));
            return null;
        }
        /// <summary>
        /// Returns the output point containing the string specified.  If there are errors from within the method, an event will be created and null will be returned.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public OutputPoint GetOutput(string name)
        {
            foreach (OutputPoint OP in _OutputPoints)
            {
                // This uses the same Name-or-Label, first-match rule as GetInput.
                if ((OP.Name == name) || (OP.Label == name))
                {
                    return OP;
                }

            }
            if (IOError != null)
                this.IOError(new TracingErrorEventArgs("IO", "Output point: " + name + " cannot be found.  Please check connections."));
            return null;
        }
        /// <summary>
        /// Returns the output point whose address matches the inpur.  If there are errors from within the method, an event will be created and null will be returned.
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public OutputPoint GetOutput(int address)
        {
            foreach (OutputPoint OP in _OutputPoints)
            {
                if (OP.Address == address)
                {
                    return OP;
                }
            }
            if (IOError != null)
                this.IOError(new TracingErrorEventArgs("IO", "Output point at address: " + address.ToString() + " cannot be found.  Please check connections."));
            return null;
        }
        /// <summary>
        /// Sets all outputs to off.
        /// </summary>
        public void ClearOutputs()
        {
            foreach (OutputPoint OP in _OutputPoints)
            {
                // TurnOff raises WriteBack only for points whose last reported state is on.
                OP.TurnOff();
            }
        }
        #endregion
    }
}
