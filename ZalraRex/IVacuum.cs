/*
 * Vacuum device contract: timed or untimed start, stop, a check, its output and input points, and
 * reached and complete events.
 */
namespace ZalraRex
{
    public interface IVacuum
    {
        void StartVacuum(int VacuumTimeMS);
        void StartVacuum();
        void StopVacuum();
        bool CheckVacuum();
        string Name { get; }
        OutputPoint VacuumOutput { get; }
        InputPoint VacuumInput { get; }
        event EnhancedEventHandler VacuumReachedEvent;
        event EnhancedEventHandler VacuumCompleteEvent;
    }
}
