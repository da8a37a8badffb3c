/*
 * Page contract: setup, docking, visibility, and hooks for being shown or hidden.
 */
#region

using System.Windows.Forms;

#endregion

namespace GardeLin
{
    public interface INavigationPage
    {
        void Init();

        bool Visible { get; set; }
        DockStyle Dock { get; set; }

        void ShowingPage();
        void HidingPage();
    }
}
