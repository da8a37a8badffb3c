// Stand-in for the RFID reader library's NorthernApex.Utility.BitSet (the library is not served by
// any registry). Own code, written from the callers in ApplicatorReaderInterface.
using System;

namespace NorthernApex.Utility
{
    /// <summary>
    /// A fixed number of bits. Bit 0 is the least significant; in a 96-bit set bit 95 is the most
    /// significant. GetBytes puts bits 0..7 in byte 0, bits 8..15 in byte 1 and so on, and the
    /// byte[] constructor reads them back the same way.
    /// </summary>
    public class BitSet
    {
        private byte[] mBytes;
        private int mNumBits;

        public BitSet(int NumBits)
        {
            mNumBits = NumBits;
            mBytes = new byte[(NumBits + 7) / 8];
        }

        /// <summary>
        /// The set holds Bytes.Length * 8 bits; the array is copied.
        /// </summary>
        public BitSet(byte[] Bytes)
        {
            mNumBits = Bytes.Length * 8;
            mBytes = (byte[])Bytes.Clone();
        }

        /// <summary>
        /// Sets bits HighBit down to LowBit (both included) to Value, clearing the bits Value does
        /// not set. Value must fit the range.
        /// </summary>
        public void SetBits(ulong Value, int HighBit, int LowBit)
        {
            int width = CheckRange(HighBit, LowBit);
            if (width < 64 && (Value >> width) != 0)
                throw new ArgumentOutOfRangeException("Value", Value, string.Format("Value does not fit in bits {0}..{1}", HighBit, LowBit));

            for (int i = 0; i < width; i++)
            {
                int bit = LowBit + i;
                if (((Value >> i) & 1) != 0)
                    mBytes[bit / 8] |= (byte)(1 << (bit % 8));
                else
                    mBytes[bit / 8] &= (byte)~(1 << (bit % 8));
            }
        }

        /// <summary>
        /// Bits HighBit down to LowBit (both included), with LowBit as bit 0 of the result.
        /// </summary>
        public ulong GetBits(int HighBit, int LowBit)
        {
            int width = CheckRange(HighBit, LowBit);
            ulong value = 0;
            for (int i = width - 1; i >= 0; i--)
            {
                int bit = LowBit + i;
                value = (value << 1) | (uint)((mBytes[bit / 8] >> (bit % 8)) & 1);
            }
            return value;
        }

        public byte[] GetBytes()
        {
            return (byte[])mBytes.Clone();
        }

        private int CheckRange(int HighBit, int LowBit)
        {
            int width = HighBit - LowBit + 1;
            if (LowBit < 0 || HighBit >= mNumBits || width < 1 || width > 64)
                throw new ArgumentOutOfRangeException("HighBit", string.Format("Bits {0}..{1} are not a range of up to 64 of the {2} bits", HighBit, LowBit, mNumBits));
            return width;
        }
    }
}
