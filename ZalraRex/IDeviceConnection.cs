namespace ZalraRex
{
    /// <summary>
    /// A device reached through a connection.
    /// </summary>
    public interface IDeviceConnection
    {
    }
}
