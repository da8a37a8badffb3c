namespace ZalraRex
{
    /// <summary>
    /// A puff of air through one output, for a set time or until stopped.
    /// </summary>
    public interface IPuffer
    {
        OutputPoint PuffOutput { get; }
        void StartPuff();
        void StartPuff(int PuffTimeMS);
        void StopPuff();
        event EnhancedEventHandler PufferEvent;
    }
}
