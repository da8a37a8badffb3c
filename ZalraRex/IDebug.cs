namespace ZalraRex
{
    /// <summary>
    /// A log view that DebugTraceListener writes trace entries to.
    /// </summary>
    public interface IDebug
    {
        string Designation { get; }
        TraceEntry Log { set; }
    }
}
