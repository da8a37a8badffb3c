// Stand-in for the Impinj Speedway RFID reader (the device) as the reader library's
// NorthernApex.RFID.Impinj.Speedway class drives it; the library is not served by any registry.
// Own code, written from the callers in ApplicatorReaderInterface. Nothing is sent anywhere:
// the reader and one 96-bit Gen2 tag in its field are kept in process. Configuration calls succeed
// and are remembered, an inventory reports the tag's current PC and EPC, TagWrite changes the tag's
// EPC memory bank, and GetTagWriteNtf reports the result. Each product brings one blank tag: the
// written tag stays in the field, so scans and verifies read it, until the next write's inventory
// (one whose halt filter passes a blank tag and not the written one) finds the next product's
// blank tag in its place. Two members exist only for tests:
// TagInField (take the tag out of the field) and TagWriteWordLimit (a tag that gets too little
// power to finish a write).
using System;
using NorthernApex.Utility.Delegates;

namespace NorthernApex.RFID.Impinj
{
    /// <summary>
    /// One reader with one tag. Commands are rejected (false) while not connected. The reader
    /// answers at once, so the notification timeouts are never waited out.
    /// </summary>
    public class Speedway
    {
        // EPC memory bank of a 96-bit tag: word 0 CRC (not computed here), word 1 PC, words 2..7 EPC.
        private const byte EPCMemBank = 1;
        private const int PCWord = 1;
        private const int FirstEPCWord = 2;
        private static readonly ushort[] BlankEPCBank = new ushort[] { 0, 0x3000, 0, 0, 0, 0, 0, 0 };
        private ushort[] mEPCBank = (ushort[])BlankEPCBank.Clone();
        private bool mTagWritten;

        private bool mTagInField = true;
        private int mTagWriteWordLimit = 0;

        private string mAddress;
        private bool mIsConnected;
        private ModemStates mState = ModemStates.Disabled;
        private RegulatoryRegion mRegion;
        private byte[] mInventoryReport;
        private SessionCode mSession;
        private AutoSetCode mAutoSet;
        private ModeIdCode mModeId;
        private InventorySearchModeCode mSearchMode;
        private byte mTxPower;
        private byte mAntennas;

        // Inventory: the halt filter, whether the tag has been reported in this run, and whether
        // the modem is halted on it.
        private bool mHaltFilterOn;
        private int mFilterWord;
        private ushort mFilterMask;
        private ushort mFilterValue;
        private byte mFilterCompare;
        private bool mTagReported;
        private bool mHalted;
        private TagWriteNtf mPendingWriteNtf;

        public event EventHandler<Speedway, AntennaAlertNtf> AntennaAlert;

        #region Stand-in controls for tests

        /// <summary>
        /// False takes the tag out of the field: inventories no longer see it and a write to it
        /// gets no answer. True puts the same tag back.
        /// </summary>
        public bool TagInField
        {
            get { lock (this) return mTagInField; }
            set { lock (this) mTagInField = value; }
        }

        /// <summary>
        /// Words the tag can write per TagWrite before its power runs out (0: no limit). A longer
        /// write stops there and reports InsufficientPower at the first unwritten row.
        /// </summary>
        public int TagWriteWordLimit
        {
            get { lock (this) return mTagWriteWordLimit; }
            set { lock (this) mTagWriteWordLimit = value; }
        }

        #endregion

        #region Connection and configuration

        public bool Connect(string Address)
        {
            lock (this)
            {
                mAddress = Address;
                mIsConnected = true;
                return true;
            }
        }

        public void Disconnect()
        {
            lock (this)
            {
                mIsConnected = false;
            }
        }

        public bool IsConnected
        {
            get { lock (this) return mIsConnected; }
        }

        public bool GetState(ref ModemStates State)
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                State = mState;
                return true;
            }
        }

        /// <summary>
        /// A disabled modem boots into ReadyNoRegion; a booted one is left as it is.
        /// </summary>
        public bool BootModemAndWait()
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                if (mState == ModemStates.Disabled)
                    mState = ModemStates.ReadyNoRegion;
                return true;
            }
        }

        public bool SetRegulatoryRegionAndWait(RegulatoryRegion Region)
        {
            lock (this)
            {
                if (!mIsConnected || mState == ModemStates.Disabled)
                    return false;
                mRegion = Region;
                if (mState == ModemStates.ReadyNoRegion)
                    mState = ModemStates.Ready;
                return true;
            }
        }

        public bool SetInventoryReport(bool ReportTagWhenAdded, bool ReportTagWhenRemoved)
        {
            return SetInventoryReport(ReportTagWhenAdded ? (byte)1 : (byte)0, ReportTagWhenRemoved ? (byte)1 : (byte)0);
        }

        public bool SetInventoryReport(params byte[] Settings)
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                mInventoryReport = Settings;
                return true;
            }
        }

        public bool SetGen2Params(SessionCode Session, AutoSetCode AutoSet, ModeIdCode ModeId, InventorySearchModeCode SearchMode)
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                mSession = Session;
                mAutoSet = AutoSet;
                mModeId = ModeId;
                mSearchMode = SearchMode;
                return true;
            }
        }

        public bool SetTxPower(byte TxPower)
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                mTxPower = TxPower;
                return true;
            }
        }

        public bool SetAntenna(byte Antennas)
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                mAntennas = Antennas;
                return true;
            }
        }

        public bool GetAntenna(ref byte Antennas)
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                Antennas = mAntennas;
                return true;
            }
        }

        #endregion

        #region Inventory

        /// <summary>
        /// Starts an inventory that reports the tag once and does not halt on it.
        /// </summary>
        public bool Inventory()
        {
            return StartInventory(false, 0, 0, 0, 0);
        }

        /// <summary>
        /// Starts an inventory that halts on the tag when (word WordPointer of MemBank AND Mask)
        /// equals Value (Compare 0) or differs from it (Compare 1). A tag that does not pass is
        /// reported without halting. Only the EPC bank is kept.
        /// </summary>
        public bool InventoryWithHaltFilterA(byte MemBank, ushort WordPointer, ushort Mask, ushort Value, byte Compare)
        {
            if (MemBank != EPCMemBank || WordPointer >= mEPCBank.Length)
                return false;
            return StartInventory(true, WordPointer, Mask, Value, Compare);
        }

        private bool StartInventory(bool HaltFilterOn, int Word, ushort Mask, ushort Value, byte Compare)
        {
            lock (this)
            {
                if (!mIsConnected || (mState != ModemStates.Ready && mState != ModemStates.Inventory))
                    return false;
                mHaltFilterOn = HaltFilterOn;
                mFilterWord = Word;
                mFilterMask = Mask;
                mFilterValue = Value;
                mFilterCompare = Compare;
                if (mTagWritten && HaltFilterOn && !Halts(mEPCBank) && Halts(BlankEPCBank))
                {
                    mEPCBank = (ushort[])BlankEPCBank.Clone();
                    mTagWritten = false;
                }
                mTagReported = false;
                mHalted = false;
                mState = ModemStates.Inventory;
                return true;
            }
        }

        /// <summary>
        /// The tag's current PC and EPC, once per inventory; null when no inventory runs, the modem
        /// is halted, the tag was already reported or no tag is in the field.
        /// </summary>
        public InventoryNtf GetNextInventoryNtf(int TimeoutMs)
        {
            lock (this)
            {
                if (!mIsConnected || mState != ModemStates.Inventory || mHalted || mTagReported || !mTagInField)
                    return null;

                mTagReported = true;
                if (mHaltFilterOn)
                    mHalted = Halts(mEPCBank);

                ushort pc = mEPCBank[PCWord];
                int words = Math.Min(pc >> 11, mEPCBank.Length - FirstEPCWord);
                ushort[] epc = new ushort[words];
                Array.Copy(mEPCBank, FirstEPCWord, epc, 0, words);
                return new InventoryNtf(pc, epc, mHalted);
            }
        }

        /// <summary>
        /// Whether the halt filter passes a tag with this EPC bank.
        /// </summary>
        private bool Halts(ushort[] Bank)
        {
            bool equal = (Bank[mFilterWord] & mFilterMask) == (mFilterValue & mFilterMask);
            return (mFilterCompare == 0) == equal;
        }

        /// <summary>
        /// Releases a halted tag and lets the inventory go on.
        /// </summary>
        public bool InventoryContinue()
        {
            lock (this)
            {
                if (!mIsConnected || mState != ModemStates.Inventory || !mHalted)
                    return false;
                mHalted = false;
                return true;
            }
        }

        /// <summary>
        /// Ends the inventory; the modem is ready again.
        /// </summary>
        public bool ModemStopAndWait()
        {
            lock (this)
            {
                if (!mIsConnected)
                    return false;
                if (mState == ModemStates.Inventory)
                    mState = ModemStates.Ready;
                mHalted = false;
                mPendingWriteNtf = null;
                return true;
            }
        }

        #endregion

        #region Tag write

        /// <summary>
        /// Writes Data to the halted tag from word RowAddr of MemBank. Rejected unless the modem is
        /// halted on the tag. A tag that has left the field does not answer, so no notification
        /// follows.
        /// </summary>
        public bool TagWrite(byte MemBank, ushort RowAddr, ushort[] Data)
        {
            lock (this)
            {
                if (!mIsConnected || mState != ModemStates.Inventory || !mHalted || MemBank != EPCMemBank)
                    return false;

                mPendingWriteNtf = null;
                if (!mTagInField)
                    return true;

                int count = Data.Length;
                TagWriteNtf.WriteResultCode result = TagWriteNtf.WriteResultCode.Success;
                if (mTagWriteWordLimit > 0 && mTagWriteWordLimit < count)
                {
                    count = mTagWriteWordLimit;
                    result = TagWriteNtf.WriteResultCode.InsufficientPower;
                }
                if (RowAddr + count > mEPCBank.Length)
                {
                    count = Math.Max(0, mEPCBank.Length - RowAddr);
                    result = TagWriteNtf.WriteResultCode.MemoryOverrun;
                }

                if (count > 0)
                {
                    Array.Copy(Data, 0, mEPCBank, RowAddr, count);
                    mTagWritten = true;
                }
                mPendingWriteNtf = new TagWriteNtf(result, (ushort)(result == TagWriteNtf.WriteResultCode.Success ? 0 : RowAddr + count));
                return true;
            }
        }

        /// <summary>
        /// The result of the last TagWrite, once; null when none is waiting.
        /// </summary>
        public TagWriteNtf GetTagWriteNtf(int TimeoutMs)
        {
            lock (this)
            {
                TagWriteNtf ntf = mPendingWriteNtf;
                mPendingWriteNtf = null;
                return ntf;
            }
        }

        #endregion
    }
}
