// Stand-in for the notification and enum types of the RFID reader library's
// NorthernApex.RFID.Impinj namespace (the library is not served by any registry). Own code, written
// from the callers in ApplicatorReaderInterface; only the members they use, plus the states and
// results the Speedway stand-in reports.
using System;
using NorthernApex.Utility;

namespace NorthernApex.RFID.Impinj
{
    public enum ModemStates
    {
        Disabled,
        ReadyNoRegion,
        Ready,
        Inventory
    }

    public enum RegulatoryRegion
    {
        NAmer
    }

    public enum SessionCode
    {
        S2 = 2
    }

    public enum AutoSetCode
    {
        Static2
    }

    public enum ModeIdCode
    {
        MarisCIG2PIE8Rfc4164SingleTag
    }

    public enum InventorySearchModeCode
    {
        Normal
    }

    /// <summary>
    /// One tag seen by an inventory: its PC word and EPC words, and whether the modem halted on it.
    /// </summary>
    public class InventoryNtf
    {
        private ushort mGen2PC;
        private ushort[] mEPC;
        private bool mModemIsHalted;

        public InventoryNtf(ushort Gen2PC, ushort[] EPC, bool ModemIsHalted)
        {
            mGen2PC = Gen2PC;
            mEPC = EPC;
            mModemIsHalted = ModemIsHalted;
        }

        public ushort Gen2PC
        {
            get { return mGen2PC; }
        }

        public ushort[] EPC
        {
            get { return mEPC; }
        }

        public bool ModemIsHalted
        {
            get { return mModemIsHalted; }
        }

        public override string ToString()
        {
            return string.Format("InventoryNtf: {0:X4} / {1}{2}", mGen2PC, ArrayEx.AsString(mEPC, "X4", ""), mModemIsHalted ? ", Halted" : "");
        }
    }

    /// <summary>
    /// Result of one tag write. ErrorRowAddress is the first word that was not written.
    /// </summary>
    public class TagWriteNtf
    {
        public enum WriteResultCode
        {
            Success,
            InsufficientPower,
            HaltRequeste,
            MemoryOverrun
        }

        private WriteResultCode mWriteResult;
        private ushort mErrorRowAddress;

        public TagWriteNtf(WriteResultCode WriteResult, ushort ErrorRowAddress)
        {
            mWriteResult = WriteResult;
            mErrorRowAddress = ErrorRowAddress;
        }

        public WriteResultCode WriteResult
        {
            get { return mWriteResult; }
        }

        public ushort ErrorRowAddress
        {
            get { return mErrorRowAddress; }
        }

        public override string ToString()
        {
            return string.Format("TagWriteNtf: {0}, Row {1}", mWriteResult, mErrorRowAddress);
        }
    }

    /// <summary>
    /// An antenna fault reported by the reader. The stand-in has no antennas and raises none.
    /// </summary>
    public class AntennaAlertNtf
    {
        public override string ToString()
        {
            return "AntennaAlertNtf";
        }
    }
}
