/*
 * Declares the stacker contract. Its sensor inputs and drive outputs are exposed directly as
 * points. Each move method returns nothing, so StateMachineCompleteEvent is the only completion
 * signal on the interface.
 */
namespace ZalraRex
{
    /// <summary>
    /// A stacker as ManualControlStacker drives it.
    /// </summary>
    public interface IStacker
    {
        string Name { get; }
        InputPoint StackerEmptyInput { get; }
        InputPoint StackerOverTravelInput { get; }
        OutputPoint StackerMoveUpOutput { get; }
        OutputPoint StackerMoveDownOutput { get; }
        OutputPoint StackerMoveSlowOutput { get; }
        OutputPoint StackerDirectionClockWiseOutput { get; }
        StateMachineStacker.Speeds MoveSpeed { get; set; }
        void MoveUpNext();
        void MoveDownNext();
        void MoveToOverTravel();
        void MoveToEmpty();
        void Stop();
        event EnhancedEventHandler StateMachineCompleteEvent;
    }
}
