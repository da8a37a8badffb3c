/*
 * Fills a split view with one StatusIndicator per input point on the left and one per output point
 * on the right. A header indicator then tops each side.
 */
using System.Windows.Forms;

namespace ZalraRex
{
    /// <summary>
    /// Panel used to display status of conveyor IO
    /// points in an indicator list
    /// </summary>
    public partial class IOPanel : UserControl
    {
        public IOPanel()
        {
            InitializeComponent();
        }

        public void Init(IOPoints ioPoints, int IndicatorHeight, int AddressWidth)
        {
            //add status indicators
            foreach (InputPoint inPoint in ioPoints.InputPoints)
            {
                splitContainer1.Panel1.Controls.Add(new StatusIndicator(inPoint));
            }

            foreach (OutputPoint outPoint in ioPoints.OutputPoints)
            {
                splitContainer1.Panel2.Controls.Add(new StatusIndicator(outPoint));
            }

            //add name label
            splitContainer1.Panel1.Controls.Add(new StatusIndicator(-1, "Address", "Inputs", StatusIndicator.Colors.None, false, AddressWidth + 10, DockStyle.Top, 25));
            // The headers are added last and given DockStyle.Top. WinForms docks the last-added
            // control first, so each header sits above any other top-docked indicators. Its width
            // is AddressWidth plus 10, which is 60 through the overload below.
            splitContainer1.Panel2.Controls.Add(new StatusIndicator(-1, "Address", "Outputs", StatusIndicator.Colors.None, false, AddressWidth + 10, DockStyle.Top, 25));
        }

        public void Init(IOPoints ioPoints, int IndicatorHeight)
        {
            // Defaults the address column width to 50.
            Init(ioPoints, IndicatorHeight, 50);
        }       

    }
}
