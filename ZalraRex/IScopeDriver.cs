namespace ZalraRex
{
    /// <summary>
    /// The driver behind an oscilloscope.
    /// </summary>
    public interface IScopeDriver
    {
    }
}
