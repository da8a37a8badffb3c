namespace ZalraRex
{
    /// <summary>
    /// A text connection to a device (serial port or socket) that reports each received message
    /// through DataReceivedEvent.
    /// </summary>
    public interface IByteStreamConnection : ITerminal
    {
        string Name { get; }
        string ConnectionName { get; }
        ItemList<string> Commands { get; }
        void AddCommand(string Command);
        bool Connect();
        void Send(string Data);
        event EnhancedEventHandler DataReceivedEvent;
    }
}
