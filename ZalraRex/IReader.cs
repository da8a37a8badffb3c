namespace ZalraRex
{
    /// <summary>
    /// A reader that scans for a time and reports what it read through ReaderEvent.
    /// </summary>
    public interface IReader
    {
        string Name { get; }
        void StartScan(int ScanTimeMS);
        void StopScan();
        event ReaderEventHandler ReaderEvent;
    }
}
