namespace ZalraRex
{
    /// <summary>
    /// A device that SerialDeviceDebug can drive: its connection and its named commands.
    /// </summary>
    public interface IDeviceConnectionDebug
    {
        string Name { get; }
        IByteStreamConnection Connection { get; }
        void RunCommand(string Command, string Params);
    }
}
