/*
 * Writes a generated test tag onto the tag named in the first notification from a halting
 * inventory, then runs a second inventory to read the tag back and compare its EPC words. Init
 * builds the tag data. InitializeTag encodes and writes it, and VerifyTag filters on the written
 * protocol-control word and decodes what it finds. The public entry points WriteNextTag,
 * StartWrite and StartScan report through StatusMsg, WriteEvent or ReaderEvent. Write and verify
 * share mReaderCtrl and run one after the other, each starting an inventory and stopping the modem
 * before returning.
 */
using System;
using System.Diagnostics;
using ZalraRex;
using NorthernApex.RFID.EPCglobal.Gen2;
using NorthernApex.Utility;
using NorthernApex.RFID.Impinj;
using Microsoft.VisualBasic;

namespace ApplicatorReaderInterface
{
    public class RFIDTagManager : IRFIDWriter
    {
        protected string mName = null;

        protected ReaderControl mReaderCtrl = null;
        protected CALVENEX.TagData mNextTag = null;
        protected CALVENEX.TagData mReadTagData = null;

        protected string mStatusMsg;
        protected bool mTagsCompared;

        protected int mProcessTime_Write_ms;
        protected int mProcessTime_Read_ms;

        public bool IsConnected = false;

        /// <summary>
        /// When true, as set here, the halt value is the protocol-control word computed from
        /// TagData.NumBits with compare flag 0; when false, InitializeTag passes 0xFFFF with
        /// compare flag 1.
        /// </summary>
        protected bool mFilterOnGen2PCAsEPC = true;

        /// <summary>
        /// Connect is attempted once and its result stored in IsConnected; Init runs even when the
        /// connection failed, so NextTag is populated after construction.
        /// </summary>
        public RFIDTagManager(string Name, ReaderControl ReaderCtrl)
        {
            mName = Name;
            mReaderCtrl = ReaderCtrl;
            IsConnected = mReaderCtrl.Connect();
            Init();
        }

        public ReaderControl ReaderCtrl
        {
            get { return mReaderCtrl; }
        }

        public string Name
        {
            get { return mName; }
        }

        public string StatusMsg
        {
            get { return mStatusMsg; }
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so changes a caller makes to this object
        /// are what the next write encodes.
        /// </summary>
        public CALVENEX.TagData NextTag
        {
            get { return mNextTag; }
        }

        public bool TagsCompared
        {
            get { return mTagsCompared; }
        }

        public int ProcessTime_Write_ms
        {
            get { return mProcessTime_Write_ms; }
        }

        public int ProcessTime_Read_ms
        {
            get { return mProcessTime_Read_ms; }
        }

        /// <summary>
        /// Clears mTagsCompared first so a true left by an earlier tag cannot outlive a failed
        /// write; the text from InitializeTag becomes StatusMsg.
        /// </summary>
        public bool WriteNextTag()
        {
            mTagsCompared = false;
            string Message = string.Empty;
            bool Success = InitializeTag(NextTag, ref Message);
            mStatusMsg = Message;
            return Success;
        }

        /// <summary>
        /// Replaces mNextTag with a new object; station, shift and serial number are fixed at 1, so
        /// only ItemRefId and MfrDate vary between calls.
        /// </summary>
        public void Init()
        {
            const string DigitMrf = "1";
            // The "00#" format pads the day to three digits, e.g. day 5 gives "005" and day 200
            // gives "200".
            string DayOfYear = DateTime.Now.DayOfYear.ToString("00#");
            // Example: day 42 at 13:05:09.27 gives "1" + "042" + "13050927" = "104213050927"; ff
            // is hundredths of a second, so two calls within the same hundredth produce the same
            // id.
            string TimeStr = DigitMrf + DayOfYear + DateTime.Now.ToString("HHmmssff");

            const string DigitTest = "W";
            // With the "W" prefix the example id becomes "W104213050927", 13 characters.
            string PartIdOut = DigitTest + TimeStr;

            mNextTag = new CALVENEX.TagData();
            mNextTag.MfrCode = CALVENEX.ManufacturerCode.SystemTesting;
            mNextTag.FilterType = CALVENEX.FilterTypeCode.SingleItem;
            mNextTag.ItemRefId = PartIdOut;
            mNextTag.Plant = CALVENEX.PlantCode.HardyCounty;
            mNextTag.StationId = 1;
            mNextTag.MfrDate = DateTime.Now;
            mNextTag.Shift = 1;
            mNextTag.SerialNumber = 1;
        }

        protected bool InitializeTag(CALVENEX.TagData TagData, ref string Message)
        {
            // These values are used only when mFilterOnGen2PCAsEPC is false; either pair is handed
            // unchanged to StartInventoryWithHaltOnEPCPC.
            UInt16 Gen2PCHaltValue = 0xFFFF;
            byte Gen2PCHaltCompare = 1;
            if (mFilterOnGen2PCAsEPC)
            {
                Gen2PCHaltValue = Functions.EncodeProtocolControl(Functions.NumBitsToNumWords(CALVENEX.TagData.NumBits));
                Gen2PCHaltCompare = 0;
            }

            // Cleared so that a path in the overload that never assigns Message, such as a caught
            // exception, can be detected below.
            Message = null;
            // The overload's elapsed-time output is not needed here, since mProcessTime_Write_ms
            // holds the timing.
            Int64 dummy = 0;
            bool Success = InitializeTag(Gen2PCHaltValue, Gen2PCHaltCompare, TagData, ref Message, ref dummy);
            if (Success)
            {
                // Verification runs only after a successful write, so a failed write leaves
                // mTagsCompared false.
                Success = VerifyTag(TagData);
                // From here Success reflects verification, so a completed write whose read-back
                // does not match still returns false.
                mTagsCompared = Success;

                if (Success)
                    Message += ", Verified";
                else
                    Message += ", NOT Verified";
            }

            // Example: an exception from WriteToHaltedTag is caught in the overload before Message
            // is set, so the caller receives "Internal Error".
            if (Message == null)
                Message = "Internal Error";

            return Success;
        }

        /// <summary>
        /// Returns true only when the write command to the tag in the first inventory notification
        /// succeeded. An encoding failure, an unhalted modem, a failed write, a 2000 ms wait with
        /// no notification or an exception all return false.
        /// </summary>
        protected bool InitializeTag(UInt16 Gen2PCHaltValue, byte Gen2PCHaltCompare, CALVENEX.TagData TagData, ref string Message, ref long ProcessTime_ms)
        {
            UInt16 Gen2PC = TagData.GetGen2PC();
            UInt16[] EPC = TagData.GetEPCData();
            // A null EPC array means TagData could not be encoded, and nothing is sent to the
            // reader.
            if (EPC == null)
            {
                AppLogger.LogMsg(AppLogger.LogLevel.Critical, "InitializeTag: CALVENEX.TagData.EncodeTag Failed: {0}", TagData);
                Message = string.Format("Encoding Error, {0}", TagData.ToString());
                return false;
            }

            bool TagWriteComplete = false;
            try
            {
                // Reset first so a failure before the final timing leaves ProcessTime_Write_ms at
                // 0 rather than a previous value.
                mProcessTime_Write_ms = 0;

                // This stopwatch spans inventory start, the write and the modem stop, while
                // Timeout below bounds only the wait for a notification.
                Stopwatch StopWatch = Stopwatch.StartNew();
                if (!StartInventoryWithHaltOnEPCPC(Gen2PCHaltValue, Gen2PCHaltCompare))
                {
                    AppLogger.LogMsg(AppLogger.LogLevel.Critical, "InitializeTag: StartInventoryWithHaltOnEPCPC Failed");
                    Message = "StartInventoryWithHaltOnEPCPC Failed";
                    return false;
                }

                try
                {
                    bool TagWriteFailed = false;
                    bool TagWriteTimedOut = false;
                    // Started once the inventory is running; the 2000 ms limit counts from here
                    // and is checked only when no notification is waiting.
                    Stopwatch Timeout = Stopwatch.StartNew();
                    do
                    {
                        InventoryNtf Ntf = mReaderCtrl.GetNextInventoryNtf();
                        if (Ntf != null)
                        {
                            // The write is sent only to a halted modem; otherwise the attempt ends
                            // here and the finally block still stops the modem.
                            if (!Ntf.ModemIsHalted)
                            {
                                AppLogger.LogMsg(AppLogger.LogLevel.Critical, "InitializeTag: Not Halted!");
                                Message = "Modem Not Halted!";
                                return false;
                            }

                            // Gen2PC and EPC are the values to store, and Ntf identifies the
                            // halted tag that receives them.
                            bool WriteCmdResult = mReaderCtrl.WriteToHaltedTag(Ntf, Gen2PC, EPC, 5);
                            // Captured before ModemStopAndWait, so this figure excludes the stop
                            // time that mProcessTime_Write_ms later includes.
                            ProcessTime_ms = StopWatch.ElapsedMilliseconds;
                            // Ntf.Gen2PC and Ntf.EPC are the values the notification reported,
                            // shown as four-digit hex words beside the intended TagData.
                            Message = string.Format("{0}, {1:X4} / {2}, {3}, {4} ms",
                                WriteCmdResult ? "Success" : "Failure",
                                Ntf.Gen2PC,
                                ArrayEx.AsString(Ntf.EPC, "X4"),
                                TagData.ToString(),
                                ProcessTime_ms);
                            // Both branches end the loop, so only the first notification is
                            // written to; a second tag in the field is never touched.
                            if (WriteCmdResult)
                            {
                                TagWriteComplete = true;
                            }
                            else
                                TagWriteFailed = true;
                        }
                        else if (Timeout.ElapsedMilliseconds > 2000)
                        {
                            TagWriteTimedOut = true;

                        }
                        else
                        {
                            // Sleeping 10 ms between empty polls allows roughly 200 idle passes
                            // before the 2000 ms timeout.
                            System.Threading.Thread.Sleep(10);
                        }
                    } while (!(TagWriteComplete | TagWriteFailed | TagWriteTimedOut));

                    // A timeout means no notification arrived, so Message was never set inside the
                    // loop and this is its only text.
                    if (TagWriteTimedOut)
                        Message = "No Tag Found";
                }
                catch (Exception exc)
                {
                    AppLogger.LogMsg(AppLogger.LogLevel.Critical, "InitializeTag: Exception: {0}", exc.Message);
                    return false;
                }
                finally
                {
                    // Runs on every exit from the inner try, including the early returns, so the
                    // modem is stopped whenever the inventory was started.
                    mReaderCtrl.ModemStopAndWait();
                }

                StopWatch.Stop();
                // checked turns an elapsed time beyond int.MaxValue milliseconds into an
                // OverflowException, which the outer catch turns into a false result.
                mProcessTime_Write_ms = checked((int)StopWatch.ElapsedMilliseconds);
                DataLogger.Log("InitializeTag: mProcessTime_Write_ms For Write: {0}", mProcessTime_Write_ms);
                DataLogger.Log("InitializeTag: TagWriteComplete: {0} Message: {1}", TagWriteComplete, Message);
            }
            catch (Exception exc)
            {
                AppLogger.LogMsg(AppLogger.LogLevel.Critical, "InitializeTag: Exception: {0}", exc.Message);
                return false;
            }
            finally
            {
            }

            return TagWriteComplete;
        }

        /// <summary>
        /// Returns true only when the first halted tag reports EPC words equal to the encoded
        /// TagData. The PC word serves only as the halt value and is not compared.
        /// </summary>
        protected bool VerifyTag(CALVENEX.TagData TagData)
        {
            UInt16 Gen2PC = TagData.GetGen2PC();
            UInt16[] EPC = TagData.GetEPCData();
            if (EPC == null)
            {
                AppLogger.LogMsg(AppLogger.LogLevel.Critical, "VerifyTag: CALVENEX.TagData.EncodeTag Failed: {0}", TagData);
                return false;
            }

            bool TagVerifyComplete = false;
            try
            {
                Stopwatch StopWatch = Stopwatch.StartNew();
                mProcessTime_Read_ms = 0;
                mReadTagData = null;
                // Uses compare flag 0, as the filtered write does, with the PC word of the data
                // just written as the halt value.
                if (!StartInventoryWithHaltOnEPCPC(Gen2PC, 0))
                {
                    AppLogger.LogMsg(AppLogger.LogLevel.Critical, "VerifyTag: StartInventoryWithHaltOnEPCPC Failed");
                    return false;
                }

                try
                {
                    bool TagVerifyFailed = false;
                    bool TagVerifyTimedOut = false;
                    Stopwatch Timeout = Stopwatch.StartNew();
                    do
                    {
                        InventoryNtf Ntf = mReaderCtrl.GetNextInventoryNtf();
                        if (Ntf != null)
                        {
                            DataLogger.Log("VerifyTag: InvNtf: {0}", Ntf);
                            if (!Ntf.ModemIsHalted)
                            {
                                AppLogger.LogMsg(AppLogger.LogLevel.Critical, "VerifyTag: Not Halted!");
                                return false;
                            }

                            // The decoded result is kept for StartScan and may be null when
                            // decoding fails. It was cleared above, so a timeout leaves it null.
                            mReadTagData = CALVENEX.TagData.TryDecodeData(Ntf.Gen2PC, Ntf.EPC);
                            // A result of 0 from ArrayEx.Compare counts as a match; any other
                            // result fails verification, even when the tag data still decoded.
                            if (ArrayEx.Compare(EPC, Ntf.EPC) == 0)
                            {
                                TagVerifyComplete = true;
                                DataLogger.Log("VerifyTag: TagVerifyComplete");
                            }
                            else
                            {
                                TagVerifyFailed = true;
                                DataLogger.Log("VerifyTag: TagVerifyFailed");
                            }

                            if (mReadTagData != null)
                                DataLogger.Log("VerifyTag: ReadTagData: " + mReadTagData.ToString());
                        }
                        else if (Timeout.ElapsedMilliseconds > 2000)
                        {
                            TagVerifyTimedOut = true;
                            DataLogger.Log("VerifyTag: TagVerifyTimedOut");
                        }
                        else
                        {
                            // Each empty poll also writes a Verbose log line, so a full 2000 ms
                            // timeout produces about 200 of them.
                            System.Threading.Thread.Sleep(10);
                            DataLogger.Log("VerifyTag: Wait 10ms");
                        }
                    } while (!(TagVerifyComplete | TagVerifyFailed | TagVerifyTimedOut));
                }
                catch (Exception exc)
                {
                    AppLogger.LogMsg(AppLogger.LogLevel.Critical, "VerifyTag: Exception: {0}", exc.Message);
                    return false;
                }
                finally
                {
                    // Stops the modem on every exit once the verify inventory has started.
                    mReaderCtrl.ModemStopAndWait();
                }

                StopWatch.Stop();
                // Includes the modem stop time; as with the write timing, an early return leaves
                // the 0 set above.
                mProcessTime_Read_ms = checked((int)StopWatch.ElapsedMilliseconds);
                DataLogger.Log("VerifyTag: mProcessTime_Read_ms For Read: {0}", mProcessTime_Read_ms);
            }
            catch (Exception exc)
            {
                AppLogger.LogMsg(AppLogger.LogLevel.Critical, "VerifyTag: Exception: {0}", exc.Message);
                return false;
            }
            finally
            {
            }

            return TagVerifyComplete;
        }

        /// <summary>
        /// The inventory report is configured before the halting inventory is started. A failure at
        /// either step returns false without attempting the next one.
        /// </summary>
        protected bool StartInventoryWithHaltOnEPCPC(UInt16 Gen2PCHaltValue, byte Gen2PCHaltCompare)
        {
            //Setup reader inventory report
            bool Success = mReaderCtrl.SetInventoryReport(false);
            if (!Success)
            {
                AppLogger.LogMsg(AppLogger.LogLevel.Error, "Speedway.SetInventoryReport Failed");
                return false;
            }

            //Setup reader inventory parameters
            Success = mReaderCtrl.InventoryWithHaltOnEPCPC(Gen2PCHaltValue, Gen2PCHaltCompare);
            if (!Success)
            {
                AppLogger.LogMsg(AppLogger.LogLevel.Error, "Speedway.Inventory Failed");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks all eleven fields without stopping at the first difference and returns their
        /// combined AND. MfrDate matches whenever both values fall on the same calendar day, e.g.
        /// 08:00 and 17:30. A null argument throws on the first property access.
        /// </summary>
        protected bool CompareTags(CALVENEX.TagData ReadData, CALVENEX.TagData WriteData)
        {
            bool Compare = true;

            if (ReadData.AFICode != WriteData.AFICode)
                Compare = false;

            if (ReadData.ItemRefId != WriteData.ItemRefId)
                Compare = false;

            if (ReadData.ItemRefNum != WriteData.ItemRefNum)
                Compare = false;

            if (ReadData.DayOfYear != WriteData.DayOfYear)
                Compare = false;

            if (ReadData.MfrCode != WriteData.MfrCode)
                Compare = false;

            // Compare dates only.
            if (DateTime.Compare(ReadData.MfrDate.Date, WriteData.MfrDate.Date) != 0)
                Compare = false;

            if (ReadData.Plant != WriteData.Plant)
                Compare = false;

            if (ReadData.SerialNumber != WriteData.SerialNumber)
                Compare = false;

            if (ReadData.Shift != WriteData.Shift)
                Compare = false;

            if (ReadData.StationId != WriteData.StationId)
                Compare = false;

            if (ReadData.Year != WriteData.Year)
                Compare = false;

            return Compare;
        }

        private ReaderEventHandler mReaderEvent;

        /// <summary>
        /// Handlers are combined and removed under lock(this) so concurrent subscriptions do not
        /// lose each other's changes. Raising uses ?., which reads the field once and invokes that
        /// snapshot.
        /// </summary>
        public event ReaderEventHandler ReaderEvent
        {
            add
            {
                lock (this)
                {
                    mReaderEvent = (ReaderEventHandler) System.Delegate.Combine(mReaderEvent, value);
                }
            }
            remove
            {
                lock (this)
                {
                    mReaderEvent = (ReaderEventHandler) System.Delegate.Remove(mReaderEvent, value);
                }
            }
        }

        private WriterEventHandler mWriteEvent;

        public event WriterEventHandler WriteEvent
        {
            add
            {
                lock (this)
                {
                    mWriteEvent = (WriterEventHandler) System.Delegate.Combine(mWriteEvent, value);
                }
            }
            remove
            {
                lock (this)
                {
                    mWriteEvent = (WriterEventHandler) System.Delegate.Remove(mWriteEvent, value);
                }
            }
        }

        /// <summary>
        /// Performs one verify pass against mNextTag, then raises ReaderEvent with the decoded
        /// tag's text, or with ReaderEventArgs(true) when no tag data was decoded.
        /// </summary>
        public void StartScan(int ScanTimeMS)
        {
            VerifyTag(mNextTag);
            // The choice depends on whether data decoded, not on VerifyTag's result, so a readable
            // tag whose EPC differs from mNextTag still reports its contents.
            if (mReadTagData == null)
            {
                mReaderEvent?.Invoke(new ReaderEventArgs(true));
            }
            else
            {
                mReaderEvent?.Invoke(new ReaderEventArgs(mReadTagData.ToString()));
            }
        }

        public void StopScan()
        {
        }

        public void TestWrite()
        {
            // Null is passed for Data; the written content comes from NextTag.
            StartWrite(null);
        }

        /// <summary>
        /// Runs the same write-and-verify sequence as WriteNextTag but reports through WriteEvent,
        /// with no message on success and the InitializeTag message on failure; StatusMsg is not
        /// updated.
        /// </summary>
        public void StartWrite(UInt16[] Data)
        {
            mTagsCompared = false;
            string Message = string.Empty;
            bool Success = InitializeTag(NextTag, ref Message);
            if (Success)
            {
                mWriteEvent?.Invoke(new WriteEventArgs());
            }
            else
            {
                mWriteEvent?.Invoke(new WriteEventArgs(Message));
            }
        }

    }
}
