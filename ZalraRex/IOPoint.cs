using System;
using System.Threading;

namespace ZalraRex
{
    /// <summary>
    /// an abstract class of a point.  Inherit from this class to create input and output points
    /// </summary>
    public abstract class IOPoint
    {

        #region members
        protected int _address;
        protected string _name;
        protected string _label;
        protected bool _state;
        protected bool _invert;
        protected bool _newstate;
        #endregion

        #region Events
        public event UpdateIOPoint NewState;
        public event UpdateIOPointState NowOn;
        public event UpdateIOPointState NowOff;        
        /// <summary>
        /// Name of point
        /// </summary>
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Label of point
        /// </summary>
        public string Label { get { return _label; } set { _label = value; } }
        /// <summary>
        /// Address of point
        /// </summary>
        public int Address { get { return _address; } set { _address = value; } }
        #endregion


        #region interface

        /// <summary>
        /// This is to allow updates from a digital IO controller to set the state of the point
        /// </summary>
        /// <param name="state"></param>
        public void UpdateStateFromController(bool state)
        {
           // The inversion is applied before storing, so _state always holds the logical state and
           // the raw controller level is recovered only by inverting again.
           if (_invert) state = !(state);
           if (_state != state) _state = state;

            //local changes to state cant raise handlers on different thread than controlling thread.
            ThreadPool.QueueUserWorkItem(Update, _state);               
        }
        private void Update(object state)
        {
            // This runs on a thread-pool thread and reports the state queued with it, so two quick
            // updates each report their own value.
            if (NewState != null)
            {
                NewState(_address, (bool)state);
            }
            if ((bool)state == true && NowOn != null)
            {
                NowOn();
            }
            if ((bool)state == false && NowOff != null)
            {
                NowOff();
            }
        }

        public override string ToString()
        {           
            return string.Format("{0} state: {1} label: {2}", _name, _state ? "ON" : "OFF", _label);
        }
        /// <summary>
        /// Returns a nice naming for inputs with Capital letters in between Words from enums
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string GetInputName(Enum Name)
        {
            // Replace removes every "Input" in the name, not only a prefix. A name that is exactly
            // "Input" leaves an empty string, and GetName throws on it.
            return GetName(Name.ToString().Replace("Input", ""));
        }
        /// <summary>
        /// Returns a nice naming for outputs with Capital letters in between Words from enums
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public static string GetOutputName(Enum Name)
        {
            return GetName(Name.ToString().Replace("Output", ""));
        }
        private static string GetName(string name)
        {  
            string retval;
            int pos = 0;
            // The first character is kept as is and never gets a space before it.
            retval = name[pos].ToString();

            for (pos = 1; pos <= name.Length - 1; pos++)
            {
                // The range 65 to 90 is ASCII A to Z only. Each capital gets its own space, so
                // "DoorClosed" becomes "Door Closed" and "ABC" becomes "A B C".
                if (name[pos] > 64 && name[pos] < 91) //capital
                {
                  retval = retval + " "+ name[pos].ToString();
                }
                else
                {
                    retval = retval + name[pos].ToString();
                }     
            }
            return retval;   
        }

        /// <summary>
        /// Return a nicer label for inputs by concatenating the I: and the address
        /// </summary>
        /// <param name="Address"></param>
        /// <returns></returns>
        public static string GetInputLabel(int Address)
        {
            return string.Format("I:{0}", Address);
        }
        /// <summary>
        /// Return a nicer label for outputs by concatenating the O: and the address
        /// </summary>
        /// <param name="Address"></param>
        /// <returns></returns>
        public static string GetOutputLabel(int Address)
        {
            return string.Format("O:{0}", Address);
        }

        #endregion
    }
}
