namespace ZalraRex
{
    /// <summary>
    /// Takes a line typed in a terminal and sends it on.
    /// </summary>
    public interface ITerminal
    {
        void SendTerminalCommand(string Command);
    }
}
