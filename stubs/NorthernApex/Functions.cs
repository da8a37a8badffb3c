// Stand-in for the RFID reader library's NorthernApex.RFID.EPCglobal.Gen2.Functions (the library
// is not served by any registry). Own code, written from the callers in
// ApplicatorReaderInterface.
using System;

namespace NorthernApex.RFID.EPCglobal.Gen2
{
    /// <summary>
    /// Gen2 protocol-control (PC) word helpers. The PC word holds the EPC length in words in bits
    /// 15..11, UMI in bit 10, XI in bit 9, the numbering-system toggle in bit 8, and in bits 7..0
    /// the AFI when the toggle is 1 (otherwise EPCglobal attribute bits).
    /// </summary>
    public static class Functions
    {
        private const int LengthShift = 11;
        private const ushort ToggleBit = 0x0100;

        /// <summary>
        /// Words of 16 bits needed for NumBits, rounded up; 96 gives 6.
        /// </summary>
        public static int NumBitsToNumWords(int NumBits)
        {
            return (NumBits + 15) / 16;
        }

        /// <summary>
        /// PC word for an EPCglobal EPC of NumWords words: toggle 0, attribute bits 0.
        /// </summary>
        public static ushort EncodeProtocolControl(int NumWords)
        {
            if (NumWords < 0 || NumWords > 31)
                throw new ArgumentOutOfRangeException("NumWords", NumWords, "The PC word holds 0 to 31 words");
            return (ushort)(NumWords << LengthShift);
        }

        /// <summary>
        /// PC word for an EPC of NumWords words carrying an ISO AFI: toggle 1, AFI in bits 7..0.
        /// </summary>
        public static ushort EncodeProtocolControl(int NumWords, byte AFI)
        {
            return (ushort)(EncodeProtocolControl(NumWords) | ToggleBit | AFI);
        }

        /// <summary>
        /// Bits 7..0 when the toggle is 1; 0 when the PC carries no AFI.
        /// </summary>
        public static byte GetAFIFromProtocolControl(ushort ProtocolControl)
        {
            if ((ProtocolControl & ToggleBit) == 0)
                return 0;
            return (byte)(ProtocolControl & 0xFF);
        }
    }
}
