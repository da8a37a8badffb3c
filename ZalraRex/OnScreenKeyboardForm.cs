/*
 * A fixed, always-on-top window that hosts the on-screen keyboard control and passes each key the
 * control reports to SendKeys, which types it into the window that has focus. The extended style
 * set in CreateParams and the WM_MOUSEACTIVATE handling in WndProc keep clicks on the form from
 * activating it. Focus therefore stays on the target window, and the keystrokes go there.
 */
using System;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class OnScreenKeyboardForm : Form
    {
        // Focus is set to the window that was previously focused
        private const int WS_EX_NOACTIVATE = 0x08000000;

        // For capturing MouseActivate-messages, to prevent form activation on-click
        private const int WM_MOUSEACTIVATE = 0x21;
        private const int MA_NOACTIVATE = 0x0003;

        public OnScreenKeyboardForm()
        {
            InitializeComponent();
        }

        private void OnScreenKeyboardForm_Load(object sender, EventArgs e)
        {


            onScreenKeyboardcontrol1.UserKeyPressed += new KeyboardDelegate(onScreenKeyboardcontrol1_UserKeyPressed);

        }

        void onScreenKeyboardcontrol1_UserKeyPressed(object sender, KeyboardEventArgs e)
        {
            SendKeys.Send(e.KeyboardKeyPressed);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams baseParams = base.CreateParams;
                baseParams.ExStyle |= WS_EX_NOACTIVATE;
                return baseParams;
            }
        }

        protected override void WndProc(ref Message m)
        {

            // Answering MA_NOACTIVATE and returning without calling base stops the click from
            // activating the form, while the click itself is still delivered to the key under the
            // mouse.
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr)MA_NOACTIVATE;
                return;
            }
            base.WndProc(ref m);
        }

        private void lblClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }




    }
}
