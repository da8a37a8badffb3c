/*
 * Lets a user run one timed scan at a time on an IReader and shows each result in a text box. Init
 * must be called first to attach the reader. A Scan click subscribes a handler and starts the
 * scan. The handler detaches itself on the first ReaderEvent, so each click yields at most one
 * displayed result. The Scan button stays disabled until that result arrives or Stop Scan is
 * pressed.
 */
using System;
using System.Windows.Forms;

namespace ZalraRex
{
    public partial class ReaderManualControl : UserControl
    {
        /// <summary>
        /// Stays null until one of the Init overloads runs; every button handler dereferences it.
        /// </summary>
        private IReader _reader;
        public ReaderManualControl()
        {
            InitializeComponent();
        }

        public void Init(IReader Reader)
        {
            _reader = Reader;
            gpBoxReader.Text = Reader.Name;
        }

        /// <summary>
        /// The test-write button is hidden by the designer, so it only appears when EnableWrite is
        /// true.
        /// </summary>
        public void Init(IReader Reader, bool EnableWrite)
        {
            _reader = Reader;
            gpBoxReader.Text = Reader.Name;
            btnWriteTest.Visible = EnableWrite;
        }

        void _reader_BarcodeReaderEvent(ReaderEventArgs e)
        {
            try
            {
                // Detaching first makes this a one-shot handler, so a later event from the same
                // reader is not shown unless Scan is clicked again.
                _reader.ReaderEvent -= new ReaderEventHandler(_reader_BarcodeReaderEvent);

                String displayString = String.Empty;

                if (e.IsError)
                {
                    displayString = e.Error;
                }
                else if (e.NoRead)
                {
                    displayString = "NOREAD";
                }
                else
                {
                    displayString = e.Barcode;
                }

                // The reader may raise its event on a worker thread. In that case BeginInvoke
                // queues the UI updates on the control's thread, using the displayString already
                // captured.
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(() => btnRFIDAutoScan.Enabled = true));
                    if (e.IsError)
                    {
                        BeginInvoke(new MethodInvoker(() => MessageBox.Show(this, displayString, "Error")));
                    }
                    else
                    {
                        // NOREAD and barcodes are appended with "\n\r"; errors go to a message box
                        // instead of the text box.
                        BeginInvoke(new MethodInvoker(() => richTextBoxRFID.AppendText(displayString + "\n\r")));
                    }          
                }

                else
                {
                    btnRFIDAutoScan.Enabled = true;
                    if (e.IsError)
                    {
                        MessageBox.Show(this, displayString, "Error");
                    }
                    else
                    {
                        richTextBoxRFID.AppendText(displayString + "\n\r");
                    }         
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }


        private void btnRFIDAutoScan_Click(object sender, EventArgs e)
        {
            try
            {
                // The handler is attached before StartScan, so a result raised while StartScan is
                // still running is not missed.
                _reader.ReaderEvent += new ReaderEventHandler(_reader_BarcodeReaderEvent);
                // The up-down control holds seconds, with a minimum of 1; for example, 3 becomes
                // 3000 passed to StartScan.
                _reader.StartScan((int)numericUpDownScanTime.Value * 1000);
                // Reached only if StartScan did not throw, so a failed start leaves Scan enabled.
                btnRFIDAutoScan.Enabled = false;
            }
            catch (Exception ex)
            {
                // The failed scan sends no result, so its handler goes again.
                _reader.ReaderEvent -= new ReaderEventHandler(_reader_BarcodeReaderEvent);
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }

        private void btnRFIDStopScan_Click(object sender, EventArgs e)
        {
            try
            {
                // Detaching before StopScan means any result the stopped scan still sends is
                // ignored.
                _reader.ReaderEvent -= new ReaderEventHandler(_reader_BarcodeReaderEvent);
                _reader.StopScan();
                btnRFIDAutoScan.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// The cast throws when the reader does not implement IRFIDWriter; the catch shows that as
        /// an error box.
        /// </summary>
        private void btnWriteTest_Click(object sender, EventArgs e)
        {
            try
            {
                ((IRFIDWriter)_reader).TestWrite();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error");
            }
        }
    }
}
