namespace ZalraRex
{
    /// <summary>
    /// A reader that also writes tags.
    /// </summary>
    public interface IRFIDWriter : IReader
    {
        void TestWrite();
    }
}
