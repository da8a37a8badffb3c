/*
 * Signature for handlers told which NavigationSelector was clicked.
 */
#region


#endregion

namespace GardeLin
{
    public delegate void NavigationSelectorClickDelegate(NavigationSelectorEventArgs e);
}
