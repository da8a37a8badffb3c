/*
 * Oscilloscope contract whose methods all return void. It provides separate events for numeric and
 * string data and a command-complete event, and it exposes the scope's driver.
 */
using System;

namespace ZalraRex
{
    public interface Ioscilloscope
    {
        String ScopeName { get; }
        IScopeDriver ScopeDriver { get; }
        void SetParameter(String Parameter, double Value, int Channel);
        void SetParameter(String Parameter, String Value, int Channel);
        void MeasureCommand(String Command, int Channel);
        void GetParameter(String Parameter, int Channel);
        void SendCommand(String Command);

        event ScopeDataNumberEventDelegate ScopeDataNumberEvent;
        event ScopeDataStringEventDelegate ScopeDataStringEvent;
        event EnhancedEventHandler ScopeCommandCompleteEvent;
    }
}
