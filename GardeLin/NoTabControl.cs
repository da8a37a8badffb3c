/*
 * Provides a TabControl whose tab strip can be hidden. With HideTabs on, DisplayRectangle gives
 * the whole control area to the selected page, so the page covers the strip and only code can
 * switch pages. With HideTabs off, DisplayRectangle works out the page area from ItemSize,
 * RowCount, Appearance and Alignment. The HideTabs setter and the Multiline property keep
 * Multiline on while tabs are hidden, and UpdateStyles makes the control reapply its styles after
 * a change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GardeLin
{
    public class NoTabControl : TabControl
    {
        private System.ComponentModel.IContainer components;

        private bool m_HideTabs = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyTabControl
            // 
            this.Name = "MyTabControl";
            this.Size = new System.Drawing.Size(651, 398);
            this.ResumeLayout(false);

        }

        public NoTabControl()
        {
            InitializeComponent();
        }

        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.All)]
        public bool HideTabs
        {
            get { return m_HideTabs; }
            set
            {
                // The check skips UpdateStyles when the value is unchanged. Turning HideTabs off
                // leaves Multiline on, because only the true branch writes it.
                if (m_HideTabs != value)
                {
                    m_HideTabs = value;

                    if (value)
                    {
                        Multiline = true;
                    }

                    UpdateStyles();
                }
            }
        }

        /// <summary>
        /// Hides TabControl.Multiline with new, so the forcing applies only to calls made through a
        /// NoTabControl reference. Code that holds the control as a TabControl reaches the base
        /// property directly.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public new bool Multiline
        {
            set
            {
                if (HideTabs)
                {
                    base.Multiline = true;
                }
                else
                {
                    base.Multiline = value;
                }
            }
            get
            {
                if (HideTabs)
                {
                    return true;
                }
                else
                {
                    return base.Multiline;
                }
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                if (!HideTabs)
                {
                    int tabStripHeight;
                    // TabAlignment lists Top and Bottom before Left and Right. So a horizontal
                    // strip takes the item height as its thickness, and a vertical strip takes the
                    // item width.
                    if (Alignment <= TabAlignment.Bottom)
                        tabStripHeight = ItemSize.Height;
                    else
                        tabStripHeight = ItemSize.Width;

                    // Example: ItemSize.Height 18, two rows and Top alignment give 5 + 18 * 2 = 41
                    // in Normal appearance, so the page area is (4, 41, Width - 8, Height - 45).
                    // The button appearances give (3 + 18) * 2 = 42.
                    if (Appearance == TabAppearance.Normal)
                        tabStripHeight = 5 + tabStripHeight * RowCount;
                    else
                        tabStripHeight = (3 + tabStripHeight) * RowCount;
                    switch (Alignment)
                    {
                        case TabAlignment.Bottom:
                            return new Rectangle(4, 4, Width - 8, Height - tabStripHeight - 4);
                        case TabAlignment.Left:
                            return new Rectangle(tabStripHeight, 4, Width - tabStripHeight - 4, Height - 8);
                        case TabAlignment.Right:
                            return new Rectangle(4, 4, Width - tabStripHeight - 4, Height - 8);
                        default:
                            return new Rectangle(4, tabStripHeight, Width - 8, Height - tabStripHeight - 4);
                    }
                }
                else
                {
                    return new Rectangle(0, 0, Width, Height);
                }
            }
        }
    }
}
