/*
 * Wraps a named program on the Trio controller so it can be run, stopped and report its
 * completion. TrioProgram starts and stops the program by name through the controller.
 * TrioProgramFastExecution instead starts it by writing its Address to a global variable and stops
 * it by setting the controller's Cancel flag. Completion arrives through one of the
 * NewCompleteEvent overloads, which build a MotionCompleteEventArgs from the program name and any
 * error text.
 */
using System;
using ZalraRex;

namespace TrioControllerDriver
{
    /// <summary>
    /// This is a Basic trio program.  uses RunProgram and StopProgram to run and stop the program
    /// </summary>
    public class TrioProgram : ITrioProgram
    {
        #region member variables
        protected int _id;
        protected int _address;
        protected string _name;
        protected TrioController _trio;
        #endregion

        /// <summary>
        /// Leaves _trio and _name null; only the other constructors give a program that Run and
        /// Stop can use.
        /// </summary>
        public TrioProgram() { }
        public TrioProgram(TrioController trio, string Name, int ID, int Address)
        {
            _id = ID;
            _address = Address;
            _name = Name;
            _trio = trio;
        }
        /// <summary>
        /// ID and Address stay 0 for programs that are run and stopped by name.
        /// </summary>
        public TrioProgram(TrioController trio, string Name)
        {
            _id = 0;
            _address = 0;
            _name = Name;
            _trio = trio;
        }

        public int ID
        {
            get { return _id; }
        }
        public int Address
        {
            get { return _address; }
        }
        public string Name
        {
            get { return _name; }
        }

        #region Events Etc.
        public event MotionCompleteEventHandler ProgramCompleteEvent;
        /// <summary>
        /// When IsError is true, the args are built from LookupErrorCode(0) alone rather than from
        /// the name plus a message, so the text is e.g. 'Error (0) in HOME Program'.
        /// </summary>
        public void NewCompleteEvent(bool IsError)
        {
            if (ProgramCompleteEvent != null)
            {
                if (IsError)
                {
                    ProgramCompleteEvent(new MotionCompleteEventArgs(LookupErrorCode(0)));
                }
                else
                {
                    ProgramCompleteEvent(new MotionCompleteEventArgs(_name, false));
                }
            }
        }
        /// <summary>
        /// Passes the name together with the text from LookupErrorCode, which derived classes can
        /// override; code 0 is formatted like any other code.
        /// </summary>
        public void NewCompleteEvent(int Error)
        {
            if (ProgramCompleteEvent != null)
            {
                ProgramCompleteEvent(new MotionCompleteEventArgs(_name, LookupErrorCode(Error)));
            }
        }
        /// <summary>
        /// Formats a string code the same way LookupErrorCode formats a number, e.g. 'Error
        /// (timeout) in HOME Program'.
        /// </summary>
        public void NewCompleteEvent(string Error)
        {
            if (ProgramCompleteEvent != null)
            {
                ProgramCompleteEvent(new MotionCompleteEventArgs(_name, String.Format("Error ({0}) in {1} Program", Error, _name)));
            }
        }
        #endregion

        #region ITrioProgram Members

        /// <summary>
        /// Runs the Trio program
        /// </summary>
        public virtual void Run()
        {
            _trio.RunProgram(_name);
        }
        /// <summary>
        /// Finds what code means
        /// </summary>
        public virtual string LookupErrorCode(int ErrorCode)
        {
            return String.Format("Error ({0}) in {1} Program", ErrorCode, _name);
        }
        /// <summary>
        /// Stops the Trio program
        /// </summary>
        public virtual void Stop()
        {
            _trio.StopProgram(_name);
        }
        #endregion
    }

    public class TrioProgramFastExecution : TrioProgram, ITrioProgram
    {  
        private const int START_PROGRAM = 1;
        private int _programStartAddress;  

        public TrioProgramFastExecution(TrioController trio, string Name, int Address, int ProgramStartAddress)
            : base(trio, Name, 0, Address)
        {
            _programStartAddress = ProgramStartAddress;  
        }
        public TrioProgramFastExecution(TrioController trio, string Name, int ID, int Address, int ProgramStartAddress)
            : base(trio, Name, ID, Address)
        {
            _programStartAddress = ProgramStartAddress;
        }

        #region ITrioProgram Members

        /// <summary>
        /// Does not call RunProgram; it only writes Address into the global at
        /// _programStartAddress, e.g. Address 7 with start address 50 gives SetGlobalVariable(50,
        /// 7).
        /// </summary>
        public override void Run()
        {
            _trio.SetGlobalVariable(_programStartAddress, _address);
        }

        /// <summary>
        /// Sets the Cancel property on the shared controller rather than calling StopProgram with
        /// this program's name.
        /// </summary>
        public override void Stop()
        {
            _trio.Cancel = true;
        }
        #endregion


    }

}
