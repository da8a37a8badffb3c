namespace ZalraRex
{
    /// <summary>
    /// What every ZalraRex event carries: who raised it, what happened, and whether it is an error.
    /// </summary>
    public interface IEventArgs
    {
        string Sender { get; }
        string Description { get; }
        bool IsError { get; }
    }
}
