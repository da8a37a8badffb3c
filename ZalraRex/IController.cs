namespace ZalraRex
{
    /// <summary>
    /// A motion or device controller.
    /// </summary>
    public interface IController
    {
    }
}
