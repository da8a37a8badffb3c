/*
 * Exercises RFIDTagManager and ReaderControl against the in-process reader. The tests cover
 * writing and verifying the next tag, the events raised by test writes and scans, the empty-field
 * case, partial writes that resume across attempts, the attempt limit, and reconnecting without
 * stacking handlers. StandInReaderControl exposes the inherited mSpeedway, so a test can empty the
 * field or cap how many words a single tag write lands.
 */
using System;
using System.Reflection;
using NorthernApex.RFID.Impinj;
using ZalraRex;
using Xunit;

namespace ApplicatorReaderInterface.Tests
{
    /// <summary>
    /// ReaderControl whose Speedway (the in-process stand-in) the test can reach.
    /// </summary>
    internal class StandInReaderControl : ReaderControl
    {
        public StandInReaderControl() : base("127.0.0.1", 30.0, 1) { }
        public Speedway Reader { get { return mSpeedway; } }
    }

    public class ReaderTests
    {
        [Fact]
        public void WriteNextTagWritesAndVerifies()
        {
            RFIDTagManager m = new RFIDTagManager("RFID", new ReaderControl("127.0.0.1", 30.0, 1));
            // NextTag is what WriteNextTag writes. Its AFI code is set first so that it shows up
            // in the status string checked below.
            m.NextTag.AFICode = CALVENEX.AFICode.Finished;

            Assert.True(m.IsConnected);
            Assert.True(m.WriteNextTag());
            Assert.StartsWith("Success, 3000 / 0000 0000 0000 0000 0000 0000, CALVENEX-96:0Ah/255.0.W1", m.StatusMsg);
            Assert.EndsWith(", Verified", m.StatusMsg);
            Assert.True(m.TagsCompared);
            Assert.Equal(1, m.ReaderCtrl.WriteAttempts);
        }

        [Fact]
        public void WriteNextTagWithEmptyFieldFindsNoTag()
        {
            StandInReaderControl c = new StandInReaderControl();
            RFIDTagManager m = new RFIDTagManager("RFID", c);
            // With no tag in the field, the write has nothing to halt on, and the status reads No
            // Tag Found.
            c.Reader.TagInField = false;

            Assert.False(m.WriteNextTag());
            Assert.Equal("No Tag Found", m.StatusMsg);
            Assert.False(m.TagsCompared);
        }

        [Fact]
        public void TestWriteAndScanRaiseTheirEvents()
        {
            RFIDTagManager m = new RFIDTagManager("RFID", new ReaderControl("127.0.0.1", 30.0, 1));
            WriteEventArgs w = null;
            ReaderEventArgs r = null;
            m.WriteEvent += e => w = e;
            m.ReaderEvent += e => r = e;

            ((IRFIDWriter)m).TestWrite();
            // w is read straight after the call, so the write event must be raised before
            // TestWrite returns; the same holds for the scan event and r below.
            Assert.False(w.IsError);

            m.StartScan(1000);
            Assert.False(r.NoRead);
            Assert.Equal(m.NextTag.ToString(), r.Barcode);
        }

        [Fact]
        public void FailedWriteAndEmptyScanReportErrorAndNoRead()
        {
            StandInReaderControl c = new StandInReaderControl();
            RFIDTagManager m = new RFIDTagManager("RFID", c);
            WriteEventArgs w = null;
            ReaderEventArgs r = null;
            m.WriteEvent += e => w = e;
            m.ReaderEvent += e => r = e;
            c.Reader.TagInField = false;

            // StartWrite reports through WriteEvent rather than a return value, and the error text
            // matches the manager's status for this case.
            m.StartWrite(null);
            Assert.True(w.IsError);
            Assert.Equal("No Tag Found", w.Error);

            m.StartScan(1000);
            Assert.True(r.NoRead);
        }

        /// <summary>
        /// Connects, turns inventory reports off and halts the modem on the first tag matching the
        /// given PC. ModemIsHalted proves a tag was caught, and the returned notification is what
        /// WriteToHaltedTag needs.
        /// </summary>
        private static InventoryNtf HaltOnBlankTag(StandInReaderControl c)
        {
            Assert.True(c.Connect());
            Assert.True(c.SetInventoryReport(false));
            Assert.True(c.InventoryWithHaltOnEPCPC(0x3000, 0));
            InventoryNtf n = c.GetNextInventoryNtf();
            Assert.True(n.ModemIsHalted);
            return n;
        }

        [Fact]
        public void WritePCAndEPCResumesAfterPartialWrite()
        {
            StandInReaderControl c = new StandInReaderControl();
            HaltOnBlankTag(c);
            // Each tag write now lands at most three words. The PC plus six EPC words make seven,
            // so the write needs three attempts: 3, then 3, then 1.
            c.Reader.TagWriteWordLimit = 3;
            ushort[] epc = { 1, 2, 3, 4, 5, 6 };

            // The last argument caps attempts at five, so the three attempts needed fit inside the
            // limit.
            Assert.True(c.WritePCAndEPC(0x3108, epc, 5));
            Assert.Equal(3, c.WriteAttempts);

            // The modem is stopped and inventory restarted, this time halting on the new PC.
            // Finding the tag with the full EPC proves the resumed writes left no gap.
            c.ModemStopAndWait();
            Assert.True(c.InventoryWithHaltOnEPCPC(0x3108, 0));
            InventoryNtf n = c.GetNextInventoryNtf();
            Assert.True(n.ModemIsHalted);
            Assert.Equal(epc, n.EPC);
        }

        [Fact]
        public void WritePCAndEPCGivesUpAfterMaxAttempts()
        {
            StandInReaderControl c = new StandInReaderControl();
            InventoryNtf blank = HaltOnBlankTag(c);
            c.Reader.TagWriteWordLimit = 1;

            // With one word per attempt and two attempts allowed, only two of the seven words
            // land. The write therefore gives up and returns false after exactly two tries.
            Assert.False(c.WriteToHaltedTag(blank, 0x3108, new ushort[] { 1, 2, 3, 4, 5, 6 }, 2));
            Assert.Equal(2, c.WriteAttempts);
        }

        [Fact]
        public void ScanWithNoTagAfterAScanThatFoundOneIsNoRead()
        {
            StandInReaderControl c = new StandInReaderControl();
            RFIDTagManager m = new RFIDTagManager("RFID", c);
            ReaderEventArgs r = null;
            m.ReaderEvent += e => r = e;
            Assert.True(m.WriteNextTag());
            m.StartScan(1000);
            Assert.False(r.NoRead);

            // Emptying the field after a successful scan checks that the earlier tag is not
            // reported a second time.
            c.Reader.TagInField = false;
            m.StartScan(1000);
            Assert.True(r.NoRead);
        }

        [Fact]
        public void FailedWriteAfterAVerifiedOneClearsTagsCompared()
        {
            StandInReaderControl c = new StandInReaderControl();
            RFIDTagManager m = new RFIDTagManager("RFID", c);
            Assert.True(m.WriteNextTag());
            Assert.True(m.TagsCompared);

            c.Reader.TagInField = false;
            // A failed write must clear the verified flag left by the previous successful write.
            m.StartWrite(null);
            Assert.False(m.TagsCompared);
        }

        [Fact]
        public void ReconnectHandlesAntennaAlertOnce()
        {
            StandInReaderControl c = new StandInReaderControl();
            Assert.True(c.Connect());
            Assert.True(c.Disconnect());
            Assert.True(c.Connect());
            // Reads the non-public AntennaAlert field by reflection. A single entry means that a
            // Connect, Disconnect, Connect sequence leaves only one handler attached.
            Delegate alert = (Delegate)typeof(Speedway).GetField("AntennaAlert", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c.Reader);
            Assert.Single(alert.GetInvocationList());
        }
    }
}
