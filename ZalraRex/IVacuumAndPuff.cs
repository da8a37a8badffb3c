/*
 * Extends the vacuum contract with vacuum-then-puff starts, optionally timed, and exposes the
 * puffer.
 */
namespace ZalraRex
{
    public interface IVacuumAndPuff : IVacuum
    {
        void StartVacuumThenPuff();
        void StartVacuumThenPuff(int PuffTimeMS);
        void StartVacuumThenPuff(int VacuumTimeMS, int PuffTimeMS);
        IPuffer Puffer { get; }
    }
}
