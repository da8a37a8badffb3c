namespace ZalraRex
{
    /// <summary>
    /// A guard door with a lock.
    /// </summary>
    public interface ILockingDoor
    {
    }
}
