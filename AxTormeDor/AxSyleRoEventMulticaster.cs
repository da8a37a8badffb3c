/*
 * Turns callbacks from the COM event interface into managed events on the owning AxSyleRo control.
 * Each callback builds a new, empty EventArgs and calls the parent's matching Raise method,
 * passing the parent itself as the sender. The only state is the parent reference set at
 * construction, which every callback reads.
 */
namespace AxTormeDor
{
    using System;
    using System.Runtime.InteropServices;
    using TormeDor;

    /// <summary>
    /// Provides a managed event sink for COM event callbacks.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxSyleRoEventMulticaster : _DSyleRoEvents
    {
        /// <summary>
        /// Set once by the constructor and read by every callback to reach the Raise methods.
        /// </summary>
        private AxSyleRo parent;

        /// <summary>
        /// Parent must be non-null, or the first callback throws NullReferenceException.
        /// </summary>
        public AxSyleRoEventMulticaster(AxSyleRo parent)
        {
            this.parent = parent;
        }

        #region _DSyleRoEvents Members

        /// <summary>
        /// The callbacks take no arguments, so subscribers receive only the sender and an empty
        /// EventArgs.
        /// </summary>
        public virtual void OnReceiveChannel5()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnReceiveChannel5(parent, e);
        }

        public virtual void OnReceiveChannel6()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnReceiveChannel6(parent, e);
        }
        public virtual void OnReceiveChannel7()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnReceiveChannel7(parent, e);
        }

        public virtual void OnReceiveChannel9()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnReceiveChannel9(parent, e);
        }

        /// <summary>
        /// Overrun callbacks follow the same pattern; a subclass can override any of them because
        /// they are virtual.
        /// </summary>
        public virtual void OnBufferOverrunChannel5()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnBufferOverrunChannel5(parent, e);
        }

        public virtual void OnBufferOverrunChannel6()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnBufferOverrunChannel6(parent, e);
        }

        public virtual void OnBufferOverrunChannel7()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnBufferOverrunChannel7(parent, e);
        }

        public virtual void OnBufferOverrunChannel9()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOnBufferOverrunChannel9(parent, e);
        }

        #endregion
    }
}
