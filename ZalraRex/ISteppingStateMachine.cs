namespace ZalraRex
{
    /// <summary>
    /// A state machine whose sequences can be run once or step by step from StateMachineManualControl.
    /// </summary>
    public interface ISteppingStateMachine
    {
        string[] GetStates();
        void SingleCycle(string State);
        void StartSingleStepping(string State);
        void SingleStep();
        event EnhancedEventHandler StateMachineCompleteEvent;
        event EnhancedEventHandler StateMachineStatusEvent;
    }
}
