/*
 * Declares the managed view of a COM event source that reports data received and buffer overruns
 * on channels 5, 6, 7 and 9, with one parameterless delegate per event for attaching managed
 * handlers. The interface is dispatch-only, so the component reaches each method through IDispatch
 * by DispId rather than by vtable position.
 */
namespace TormeDor
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// This GUID has to equal the event interface's IID in the component's type library, or
    /// connecting a sink to the component's event source will not find this interface.
    /// </summary>
    [GuidAttribute("F1933966-74B0-11D3-8A13-00403393B236")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface _DSyleRoEvents
    {
        
        /// <summary>
        /// Dispatch calls are matched by these DispIds, so changing a number sends the event to a
        /// different method.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnReceiveChannel5();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnReceiveChannel6();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        void OnReceiveChannel7();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        void OnReceiveChannel9();

        /// <summary>
        /// The overrun events pass no count or data, so a handler learns only which channel
        /// overran.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void OnBufferOverrunChannel5();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void OnBufferOverrunChannel6();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        void OnBufferOverrunChannel7();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        void OnBufferOverrunChannel9();
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of any exported type library, and each takes no
    /// arguments to match its event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnReceiveChannel5EventHandler();
    
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnReceiveChannel6EventHandler();
    
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnReceiveChannel7EventHandler();
    
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnReceiveChannel9EventHandler();
    
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnBufferOverrunChannel5EventHandler();
    
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnBufferOverrunChannel6EventHandler();
    
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnBufferOverrunChannel7EventHandler();
    
    [ComVisible(false)]
    public delegate void _DSyleRoEvents_OnBufferOverrunChannel9EventHandler();
}
