/*
 * Carries the clicked NavigationSelector to NavigationSelectorClickDelegate handlers; the
 * constructor sets it and the property can replace it.
 */
#region


#endregion

namespace GardeLin
{
    public class NavigationSelectorEventArgs
    {
        private NavigationSelector _navSelector;

        public NavigationSelector SelectorClicked
        {
            get { return _navSelector; }
            set { _navSelector = value; }
        }

        public NavigationSelectorEventArgs(NavigationSelector SelectorClicked)
        {
            _navSelector = SelectorClicked;
        }
    }
}
