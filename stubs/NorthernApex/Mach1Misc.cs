// Stand-in for the RFID reader library's NorthernApex.RFID.Utils.Mach1Misc (the library is not
// served by any registry). Own code, written from the callers in ApplicatorReaderInterface.
using System;

namespace NorthernApex.RFID.Utils
{
    /// <summary>
    /// Reader-protocol value conversions.
    /// </summary>
    public static class Mach1Misc
    {
        /// <summary>
        /// Transmit power as the reader's power byte, in steps of 0.25 dBm from 0 dBm (30 dBm gives
        /// 120), rounded to the nearest step and held to 0..255 (0 to 63.75 dBm).
        /// </summary>
        public static byte TxPowerdBmToByte(double TxPower_dBm)
        {
            double steps = Math.Round(TxPower_dBm * 4.0);
            return (byte)Math.Max(0.0, Math.Min(255.0, steps));
        }
    }
}
