#region

using System.Windows.Forms;

#endregion

namespace GardeLin
{
    /// <summary>
    /// A button that selects a navigation page; NavigationSelectorEventArgs carries the one
    /// clicked.
    /// </summary>
    public class NavigationSelector : Button
    {
    }
}
