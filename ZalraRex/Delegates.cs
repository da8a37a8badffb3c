/*
 * Declares the callback signatures shared by the program's subsystems: the main frame, message
 * boxes, keyboard, logging, printing, oscilloscope readings, I/O points, the safety system,
 * motion, the laser controller, the tower light, the status bar and a state machine. Most return
 * void and take either a single event-args object or a few plain values. The state-machine pair is
 * the exception: a step method returns a sequence of wait callbacks.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ZalraRex
{
    //---------------------- The Mainframe ------------------------
    public delegate void EnhancedEventHandler(IEventArgs e);
    /// <summary>
    /// Handlers receive only the new DateTime, so any comparison with the previous value has to be
    /// kept by the subscriber.
    /// </summary>
    public delegate void ValueChangedDelegate(DateTime NewValue);
    //--------------------------------------------------------------
    //---------- Message Boxes ---------------
    public delegate void ShowMessageBoxDelegate(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
    /// <summary>
    /// Uses the standard .NET sender-plus-args shape, unlike most delegates here, which pass only
    /// the args object.
    /// </summary>
    public delegate void KeyboardDelegate(object sender, KeyboardEventArgs e);    
    //---------------------------------------------------------------
    //---------- logging ---------------
    public delegate void LogDebugWindowDelegate(TraceEntry trace);
    //---------- print ---------------
    public delegate void PrintAndApplyEventHandler(PrintAndApplyEventArgs e);
    //---------- scope ---------------
    public delegate void ScopeDataNumberEventDelegate(double Value);
    /// <summary>
    /// A scope reading goes through one of two signatures, depending on whether it is numeric or
    /// text.
    /// </summary>
    public delegate void ScopeDataStringEventDelegate(string Value);

    //------------------------- IO Callbacks -------------------
    public delegate void UpdateIOPoint(int address, bool state);
    /// <summary>
    /// Unlike UpdateIOPoint, this carries no address or state, so a handler has to read the point
    /// state itself.
    /// </summary>
    public delegate void UpdateIOPointState();
    //--------------------------------------------------------------
    //---------- Safety System----------------
    public delegate void SafetySystemEventDelegate(SafetySystemEventArgs e);
    /// <summary>
    /// Reports only a byte count, not the message content.
    /// </summary>
    public delegate void MessageSent(int bytes);
    //--------------------------------------------------------------
    //--------------------------------------------------------------
    //--------- Motion Panel -----------
    public delegate void MotionCompleteEventHandler(MotionCompleteEventArgs e);
    public delegate void UpdateMotionParamsDelegate(MotionAxisParameterUpdateEventArgs parameters);
    public delegate void ShowAxisManualControlMessageBoxDelegate(string motion, bool isError);
    public delegate void MotionAxisParameterUpdateEventHandler(MotionAxisParameterUpdateEventArgs e);
    //--------------------------------------------------------------
    //--------- I/O -----------
    public delegate void WriterEventHandler(WriteEventArgs e);
    public delegate void ReaderEventHandler(ReaderEventArgs e);
    public delegate void StatusIndicatorUpdateEventHandler(StatusIndicatorUpdateEventArgs e);
    //---------- laser controller ---------------
    public delegate void UpdateLaserPowerEventHandlerDelegate(double Power);
    //---------- tower light ---------------
    public delegate void ChangingLightTowerState(TowerLightManager.States OldState, TowerLightManager.States NewState);
    //---------- Other Classes ----------
    public delegate void WriteOutputBack(int address, bool state, string name);
    /// <summary>
    /// Same shape as WriteOutputBack, but the bool is the input's current state.
    /// </summary>
    public delegate void ReadInputBack(int address, bool currentstate, string name);
    //-------------------------- State Machine ------------------------
    public delegate IEnumerable<WaitFor> StateMachineMethod();
    /// <summary>
    /// Because error and QuitBeforeExecute are passed by ref, a WaitFor can change them and the
    /// caller sees the new values after the call. A StateMachineMethod returns an IEnumerable of
    /// these callbacks, which are handed out one at a time as the sequence is enumerated.
    /// </summary>
    public delegate string WaitFor(ref string error, ref bool QuitBeforeExecute);
    //-------------------------- Status Bar Indicators -----------------
    public delegate void StatusIndicatorUpdate(StatusIndicatorUpdateArgs e);
    /// <summary>
    /// The indicator is picked by its name string, and its color and text are set in one call.
    /// </summary>
    public delegate void UpdateStatusIndicatorDelegate(string name, StatusIndicator.Colors color, string text);
    public delegate void UpdateStatusIndicatorButtonDelegate(string text, bool Enable);
}
