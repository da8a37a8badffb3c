/*
 * Declares the contract for a single motion axis. Homing, moves, jogs and stop are commands that
 * return nothing, so completion and failure come back only through HomeCompleteEvent,
 * MotionCompleteEvent and ErrorEvent. Position, velocity and enable state are read through
 * properties.
 */
namespace ZalraRex
{
    /// <summary>
    /// One motion axis, as AxisManualControl and the state machines drive it.
    /// </summary>
    public interface IMotionAxis
    {
        string Name { get; set; }
        string PositionUnits { get; set; }
        string VelocityUnits { get; set; }
        int MaxVelocity { get; }
        double ActualPosition { get; }
        double ActualVelocity { get; }
        bool IsEnabled { get; }
        string CheckObstructed { get; }
        void Home();
        void AbsoluteMove(double Position);
        void RelativeMove(double Distance);
        void JogPositive();
        void JogNegative();
        void Stop();
        void SetCommandedVelocityPercent(double Velocity);
        event MotionCompleteEventHandler HomeCompleteEvent;
        event MotionCompleteEventHandler MotionCompleteEvent;
        event MotionAxisParameterUpdateEventHandler MotionAxisParameterUpdateEvent;
        event EnhancedEventHandler ErrorEvent;
    }
}
