/*
 * Wraps a NumericUpDown between two large arrow buttons that step its value. It also exposes the
 * inner control, plus getters and setters that convert between its decimal Value and int or
 * double.
 */
using System;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class BigButtonNumericEdit : UserControl
    {
        public BigButtonNumericEdit()
        {
            InitializeComponent();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            numericUpDownControl.UpButton();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            numericUpDownControl.DownButton();
        }

        public NumericUpDown NumericUpDownControl { get { return numericUpDownControl; } }

        public double GetDoubleValue()
        {
            return Convert.ToDouble(numericUpDownControl.Value);
        }

        public int GetIntValue()
        {
            // The cast truncates toward zero, so a value of 2.7 returns 2.
            return (int)(numericUpDownControl.Value);
        }

        public void SetValue(double Val)
        {
            numericUpDownControl.Value = (decimal)Val;
        }

        public void SetValue(int Val)
        {
            numericUpDownControl.Value = (decimal)Val;
        }
    }
}
