// Stand-in for the RFID reader library's NorthernApex.Utility.Delegates (the library is not served
// by any registry). Own code, written from the callers in ApplicatorReaderInterface.
namespace NorthernApex.Utility.Delegates
{
    /// <summary>
    /// An event handler that gets the sender as its own type.
    /// </summary>
    public delegate void EventHandler<TSender, TArgs>(TSender sender, TArgs e);
}
