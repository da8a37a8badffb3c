/*
 * Lays out an on-screen keyboard of buttons in code and turns each click into a UserKeyPressed
 * event. Every button carries its key text in Tag. Only the Shift button carries null, which
 * key_Click treats as a toggle. A pending shift upper-cases the next single-character key and then
 * clears itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalraRex
{
    public enum KeyboardType
    {
        Standard
    }

    /// <summary>
    /// A keyboard of buttons. Each press raises UserKeyPressed with the key in SendKeys syntax.
    /// </summary>
    public class OnScreenKeyboardcontrol : UserControl
    {
        public event KeyboardDelegate UserKeyPressed;

        private static readonly string[] _rows = { "1234567890-", "qwertyuiop", "asdfghjkl.", "zxcvbnm,@" };
        private KeyboardType _keyboardType = KeyboardType.Standard;
        private bool _shift;

        public OnScreenKeyboardcontrol()
        {
            for (int row = 0; row < _rows.Length; row++)
                for (int col = 0; col < _rows[row].Length; col++)
                    AddKey(_rows[row][col].ToString(), _rows[row][col].ToString(), col * 84 + row * 20, row * 56, 80);
            // The bottom row starts at y 224, just below row 3, which starts at 168 and is 52
            // high.
            AddKey("Shift", null, 0, 224, 160);
            AddKey("Space", " ", 168, 224, 412);
            AddKey("Back", "{BACKSPACE}", 584, 224, 160);
            AddKey("Enter", "{ENTER}", 752, 224, 160);
        }

        public KeyboardType KeyboardType
        {
            get { return _keyboardType; }
            set { _keyboardType = value; }
        }

        private void AddKey(string Text, string Key, int X, int Y, int Width)
        {
            Button button = new Button();
            button.Text = Text;
            button.Tag = Key;
            button.TabStop = false;
            button.Font = new Font(FontFamily.GenericSansSerif, 14F);
            button.Bounds = new Rectangle(X, Y, Width, 52);
            button.Click += new EventHandler(key_Click);
            Controls.Add(button);
        }

        private void key_Click(object sender, EventArgs e)
        {
            string key = (string)((Button)sender).Tag;
            if (key == null)
            {
                _shift = !_shift;
                return;
            }
            // Braced codes such as {ENTER} are longer than one character, so they pass through
            // unchanged and leave the shift pending. The space is a single character, so it does
            // consume the shift.
            if (_shift && key.Length == 1)
            {
                key = key.ToUpper();
                _shift = false;
            }
            if (UserKeyPressed != null)
                UserKeyPressed(this, new KeyboardEventArgs(key));
        }
    }
}
