/*
 * Defines a 96-bit tag identity and converts it to and from the words written to or read from a
 * Gen2 tag's EPC memory. Callers fill a TagData through property setters that validate each value,
 * then call GetGen2PC and GetEPCData to get the protocol-control word and the EPC words.
 * DecodeData and TryDecodeData run the opposite path, unpacking the same bit positions from words
 * read off a tag. The static IsValid methods hold the range rules the setters enforce, and report
 * a reason string when a value fails.
 */
using System;
using System.Linq;
using System.Text;
using NorthernApex;
using NorthernApex.Utility;
using NorthernApex.RFID.EPCglobal.Gen2;
using NorthernApex.RFID.Impinj;

namespace ApplicatorReaderInterface.CALVENEX {
    [Microsoft.VisualBasic.CompilerServices.StandardModule()]
    [Microsoft.VisualBasic.HideModuleName()]
    public sealed class Constants {
        
        public const byte WhiteWoodAFI = 8;
        
        public const byte StainedAFI = 9;
        
        public const byte FinishedAFI = 10;
    }
    
    public class TagData {
        
        /// <summary>
        /// Total EPC length in bits. GetEPCData sizes its BitSet from this, and GetGen2PC derives
        /// the PC word count from it. The fields set in GetEPCData cover bits 95 down to 0 exactly.
        /// </summary>
        public const int NumBits = 96;
        
        public const int NumWords = 6;
        
        /// <summary>
        /// ItemRefId length limits count the leading alpha character, so the numeric part has 6 to
        /// 12 digits. DecodeData always rebuilds 12 digits, which gives 13 characters.
        /// </summary>
        public const int MinItemRefLength = 7;
        
        public const int MaxItemRefLength = 13;
        
        public const ulong MinItemRefNum = 0;
        
        /// <summary>
        /// Twelve nines fit in the 40-bit field at bits 83..44, because 2^40 is 1,099,511,627,776.
        /// </summary>
        public const ulong MaxItemRefNum = 999999999999;
        
        /// <summary>
        /// The encoded value is the year minus 2000, so 2008..2031 maps to 8..31, which is the span
        /// of the 5-bit field at bits 33..29.
        /// </summary>
        public const uint MinYear = 2008;
        
        public const uint MaxYear = 2031;
        
        /// <summary>
        /// Range fits the 5-bit field at bits 38..34, with zero excluded.
        /// </summary>
        public const uint MinStationId = 1;
        
        public const uint MaxStationId = 31;
        
        /// <summary>
        /// Range fits the 2-bit field at bits 19..18.
        /// </summary>
        public const uint MinShift = 1;
        
        public const uint MaxShift = 3;
        
        public const uint MinSerialNumber = 1;
        
        /// <summary>
        /// 16383 is 2^14 - 1, the largest value the 14-bit serial field at bits 17..4 can hold.
        /// </summary>
        public const uint MaxSerialNumber = 16383;
        
        private AFICode mAFICode;
        
        private ManufacturerCode mMfrCode;
        
        private FilterTypeCode mFilterType;
        
        private string mItemRefId;
        
        private PlantCode mPlant;
        
        private uint mStationId;
        
        private System.DateTime mMfrDate;
        
        private uint mShift;
        
        private uint mSerialNumber;
        
        public TagData() {
        }
        
        /// <summary>
        /// Copies through the public setters, so the source must hold a valid ItemRefId, StationId,
        /// MfrDate, Shift and SerialNumber. Copying a freshly constructed TagData throws, because
        /// its ItemRefId is null and its MfrDate is in year 1.
        /// </summary>
        public TagData(TagData ToCopy) {
            this.AFICode = ToCopy.AFICode;
            this.MfrCode = ToCopy.MfrCode;
            this.FilterType = ToCopy.FilterType;
            this.ItemRefId = ToCopy.ItemRefId;
            this.Plant = ToCopy.Plant;
            this.StationId = ToCopy.StationId;
            this.MfrDate = ToCopy.MfrDate;
            this.Shift = ToCopy.Shift;
            this.SerialNumber = ToCopy.SerialNumber;
        }
        
        public AFICode AFICode {
            get {
                return mAFICode;
            }
            set {
                mAFICode = value;
            }
        }
        
        public ManufacturerCode MfrCode {
            get {
                return mMfrCode;
            }
            set {
                mMfrCode = value;
            }
        }
        
        public FilterTypeCode FilterType {
            get {
                return mFilterType;
            }
            set {
                mFilterType = value;
            }
        }
        
        /// <summary>
        /// The setter validates with IsValidItemRefId and throws ArgumentOutOfRangeException
        /// carrying the reason. The string is stored as given, so "W000123" keeps its leading
        /// zeros.
        /// </summary>
        public string ItemRefId {
            get {
                return mItemRefId;
            }
            set {
                string reason = null;
                if ((IsValidItemRefId(value, ref reason) == false)) {
                    throw new ArgumentOutOfRangeException("ItemRefId", value, reason);
                }
                mItemRefId = value;
            }
        }
        
        /// <summary>
        /// Leading character of ItemRefId; this throws if ItemRefId has never been set.
        /// </summary>
        public char AlphaCode {
            get {
                return mItemRefId[0];
            }
        }
        
        /// <summary>
        /// Maps the alpha character to the 2-bit value stored at bits 85..84: 'W' gives 0 and 'X'
        /// gives 1. DecodeData reverses this mapping.
        /// </summary>
        public uint AlphaCodeValue {
            get {
                char code = AlphaCode;
                if ((code == 'W')) {
                    return 0;
                }
                else {
                    if ((code == 'X')) {
                        return 1;
                    }
                    else {
                        throw new System.Exception("Invalid AlphaCode in ItemRefId");
                    }
                }
            }
        }
        
        /// <summary>
        /// The digits after the alpha character, read as a number; for example, "X000000004567"
        /// gives 4567.
        /// </summary>
        public ulong ItemRefNum {
            get {
                return ulong.Parse(mItemRefId.Substring(1));
            }
        }
        
        public PlantCode Plant {
            get {
                return mPlant;
            }
            set {
                mPlant = value;
            }
        }
        
        public uint StationId {
            get {
                return mStationId;
            }
            set {
                string reason = null;
                if ((IsValidStationId(value, ref reason) == false)) {
                    throw new ArgumentOutOfRangeException("StationId", value, reason);
                }
                mStationId = value;
            }
        }
        
        public System.DateTime MfrDate {
            get {
                return mMfrDate;
            }
            set {
                string reason = null;
                if ((IsValidMfrDate(value, ref reason) == false)) {
                    throw new ArgumentOutOfRangeException("MfrDate", value, reason);
                }
                mMfrDate = value;
            }
        }
        
        /// <summary>
        /// Offset of the year from 2000 for the 5-bit field. With a default MfrDate (year 1), the
        /// checked cast of the negative result throws OverflowException.
        /// </summary>
        public uint Year {
            get {
                return checked(((uint)(mMfrDate.Year - 2000)));
            }
        }
        
        /// <summary>
        /// Ranges from 1 to 366, which fits the 9-bit field at bits 28..20.
        /// </summary>
        public uint DayOfYear {
            get {
                return checked(((uint)(mMfrDate.DayOfYear)));
            }
        }
        
        public uint Shift {
            get {
                return mShift;
            }
            set {
                string reason = null;
                if ((IsValidShift(value, ref reason) == false)) {
                    throw new ArgumentOutOfRangeException("Shift", value, reason);
                }
                mShift = value;
            }
        }
        
        public uint SerialNumber {
            get {
                return mSerialNumber;
            }
            set {
                string reason = null;
                if ((IsValidSerialNumber(value, ref reason) == false)) {
                    throw new ArgumentOutOfRangeException("SerialNumber", value, reason);
                }
                mSerialNumber = value;
            }
        }
        
        /// <summary>
        /// Adds one without going through the setter, so a serial still at 0 moves to 1. At 16383
        /// it throws instead of wrapping.
        /// </summary>
        public void IncrementSerialNumber() {
            if ((SerialNumber == MaxSerialNumber)) {
                throw new System.Exception("Serial Number is at it\'s Maximum");
            }
            checked {
                mSerialNumber = (mSerialNumber + 1);
            }
        }
        
        /// <summary>
        /// Restarts the sequence at 1 directly; the setter's check is not needed because the
        /// constant is in range.
        /// </summary>
        public void ResetSerialNumber() {
            mSerialNumber = MinSerialNumber;
        }

        /// <summary>
        /// Formats the PC word as four hex digits, then a slash, then the GetEPCData words, each
        /// formatted with X4 and no separator.
        /// </summary>
        public string AsHexString() {
            return string.Format("{0:X4}/{1}", GetGen2PC(), ArrayEx.AsString(GetEPCData(), "X4", ""));
        }
        
        public override string ToString() {
            // Prints the AFI as two hex digits followed by the decimal fields. The year is padded
            // to four digits and the day to three, so day 45 of 2010 prints as 2010-045.
            return string.Format("CALVENEX-96:{0:X2}h/{1:D}.{2:D}.{3}.{4:D}.{5:D}.{6:000#}-{7:00#}.{8:D}.{9:D}", ((byte)(mAFICode)), ((byte)(mMfrCode)), ((byte)(mFilterType)), mItemRefId, mPlant, checked((byte)(mStationId)), mMfrDate.Year, mMfrDate.DayOfYear, mShift, mSerialNumber);
        }
        
        public ushort GetGen2PC() {
            checked {
                // Combines the word count derived from NumBits with the AFI byte. DecodeData reads
                // the AFI back out with GetAFIFromProtocolControl.
                return Functions.EncodeProtocolControl(Functions.NumBitsToNumWords(NumBits), ((byte)(mAFICode)));
            }
        }
        
        /// <summary>
        /// Packs every field into its fixed bit range, then turns the BitSet bytes into words.
        /// ItemRefId and MfrDate must be set first, because AlphaCodeValue, ItemRefNum and Year
        /// throw otherwise.
        /// </summary>
        public ushort[] GetEPCData() {
            BitSet bs;
            byte[] teBytes;
            ushort[] userWords;

            // Populate the EPC Bits
            bs = new BitSet(NumBits);
            // Bit layout from high to low: mfr 95..88, filter 87..86, alpha 85..84, item number
            // 83..44, plant 43..39, station 38..34, year 33..29, day 28..20, shift 19..18, serial
            // 17..4. Bits 3..0 are zero.
            bs.SetBits(((byte)(mMfrCode)), 95, 88);
            bs.SetBits(((byte)(mFilterType)), 87, 86);
            bs.SetBits(AlphaCodeValue, 85, 84);
            bs.SetBits(ItemRefNum, 83, 44);
            bs.SetBits(((byte)(mPlant)), 43, 39);
            bs.SetBits(mStationId, 38, 34);
            bs.SetBits(Year, 33, 29);
            bs.SetBits(DayOfYear, 28, 20);
            bs.SetBits(mShift, 19, 18);
            bs.SetBits(mSerialNumber, 17, 4);
            bs.SetBits(0, 3, 0);   // NOT YET DEFINED

            // Now, we group teBytes back into ushorts, taking care to get things backwards AGVIN,
            //  so we can output them in the right order!

            teBytes = bs.GetBytes();

            // If the data doesn't end on a word boundary right now, add a byte of 0x00 to get it there...
            if ((teBytes.Length % 2 != 0)) {
                // The new zero byte gives the last word both of its halves.
                Array.Resize(ref teBytes, teBytes.Length + 1);
            }

            // Convert From IEC BitNumbering order we read the bytes in to native .NET Bit Order, and pack into ushorts...
            userWords = new ushort[((teBytes.Length + 1) / 2)];
            var wIndex = 0;
            for (wIndex = 0; (wIndex <= (userWords.Length - 1)); wIndex++) {
                var tIndex = (wIndex * 2);
                var bIndex = (tIndex + 1);
                // Pairs the bytes with the second one as the high byte, so bytes 34 12 78 56 give
                // words 1234 and 5678. The reverse that follows turns these into 5678, 1234.
                // DecodeData undoes both steps in the opposite order.
                userWords[wIndex] = (ushort)((teBytes[bIndex] << 8) | teBytes[tIndex]);
            }
            // Reverse the words (AWCs are strange that way!)...
            System.Array.Reverse(userWords);

            return userWords;
        }
        
        /// <summary>
        /// Calls DecodeData and returns null for any exception, such as alpha bits of 2 or 3 or a
        /// year outside 2008..2031.
        /// </summary>
        public static TagData TryDecodeData(ushort Gen2PC, ushort[] EPCData) {
            TagData x;
            try {
                x = DecodeData(Gen2PC, EPCData);
            }
            catch (Exception) {
                x = null;
            }

            return x;
        }
        
        public static TagData DecodeData(ushort Gen2PC, ushort[] EPCData) {
            byte afi;
            // Works on a copy, because Array.Reverse below reorders in place; the caller's array
            // is left untouched.
            ushort[] EPC = new ushort[EPCData.Length];
            Array.Copy(EPCData, EPC, EPCData.Length);
            byte[] teBytes;
            // EPC Bits Templage
            BitSet bs;
            ulong itemRefNum;
            byte alphaCodeValue;
            char alphaCode;
            TagData td = new TagData();

            // Get the AFI from the GPC...

            afi = NorthernApex.RFID.EPCglobal.Gen2.Functions.GetAFIFromProtocolControl(Gen2PC);

            // Convert EPC information To IEC Order and create bit set...
            System.Array.Reverse(EPC);
            teBytes = new byte[EPC.Length*2];
            var elIndex = 0;
            var loopTo = EPC.Length-1;
            {
                int etIndex, ebIndex;
                for (elIndex = 0; (elIndex <= loopTo); elIndex++) {
                    etIndex = (elIndex * 2);
                    ebIndex = (etIndex + 1);
                    teBytes[etIndex] = (byte)(EPC[elIndex] & 255);
                    // Splits each word low byte first, the inverse of the packing loop in
                    // GetEPCData.
                    teBytes[ebIndex] = (byte)(0xff & (EPC[elIndex] >> 8));
                }
            }
            bs = new BitSet(teBytes);

            // Get the individual data elements from the bit set...
            itemRefNum = bs.GetBits(83, 44);
            alphaCodeValue = (byte)bs.GetBits(85, 84);
            switch (alphaCodeValue) {
                case 0:
                    alphaCode = 'W';
                    break;
                case 1:
                    alphaCode = 'X';
                    break;
                default:
                    // Alpha bits of 2 or 3 have no matching character, so decoding fails here.
                    throw new System.Exception("Invalid AlphaCode in Value");
            }

            // Now create the TagData and return it!
            td.mAFICode = ((AFICode)(afi));
            td.mMfrCode = ((ManufacturerCode)((byte)(bs.GetBits(95, 88))));
            td.mFilterType = ((FilterTypeCode)((byte)(bs.GetBits(87, 86))));
            td.mItemRefId = (alphaCode + itemRefNum.ToString("000000000000"));
            td.mPlant = ((PlantCode)((byte)(bs.GetBits(43, 39))));
            td.mStationId = ((uint)(bs.GetBits(38, 34)));
            // Starts at January 1 of 2000 plus the year bits, then adds the day value minus 1 in
            // days. Year bits 10 and day 45 give 14 February 2010. A day past the end of the year
            // rolls into the next year.
            System.DateTime MfrDate = new DateTime(2000 + (int)bs.GetBits(33, 29), 1, 1);
            MfrDate = MfrDate.AddDays(Convert.ToDouble(decimal.Subtract(bs.GetBits(28, 20), decimal.One)));
            // Unlike the other fields, this one goes through the MfrDate setter. A year outside
            // 2008..2031 throws here, including a year pushed back by a day value of 0.
            td.MfrDate = MfrDate;
            td.mShift = ((uint)(bs.GetBits(19, 18)));
            td.mSerialNumber = ((uint)(bs.GetBits(17, 4)));

            return td;
        }
        
        public static bool IsValidAlphaCode(char AlphaCode, ref string Reason) {
            switch (AlphaCode) {
                case 'W':
                case 'X':
                    break;
                default:
                    Reason = string.Format("Undefined Manufacturer Code value: \'{0}\'", AlphaCode);
                    return false;
            }

            Reason = null;
            return true;
        }
        
        /// <summary>
        /// Length is checked first, so the indexing and Substring below always have at least seven
        /// characters; a null string throws rather than returning false. The reason from
        /// IsValidAlphaCode is replaced by a general one.
        /// </summary>
        public static bool IsValidItemRefId(string ItemRefId, ref string Reason) {
            char al;
            ulong numVal;
            string alReason = null;

            if (((ItemRefId.Length) 
                        < MinItemRefLength)) {
                Reason = "Item Reference Id is too short";
                return false;
            }

            if (((ItemRefId.Length) 
                        > MaxItemRefLength)) {
                Reason = "Item Reference Id is too long";
                return false;
            }

            al = ItemRefId[0];
            if ((IsValidAlphaCode(al, ref alReason) == false)) {
                Reason = "Item Reference Id has an Invalid Alpha Code";
                return false;
            }

            if ((ulong.TryParse(ItemRefId.Substring(1), out numVal) == false)) {
                Reason = "Item Reference Id has an Invalid Numeric Value";
                return false;
            }

            if ((numVal < MinItemRefNum | MaxItemRefNum < numVal)) {
                Reason = "Item Reference Number is Out-of-Range";
                return false;
            }

            Reason = null;
            return true;
        }
        
        /// <summary>
        /// Like every validator here, this sets Reason to null on success and to a message on
        /// failure. The non-short-circuit | evaluates both bounds and gives the same result.
        /// </summary>
        public static bool IsValidStationId(uint StationId, ref string Reason) {
            if ((StationId < MinStationId | MaxStationId < StationId)) {
                Reason = "Station Id is Out-of-Range";
                return false;
            }

            Reason = null;
            return true;
        }
        
        /// <summary>
        /// Checks only the year, since that is all the 5-bit year field limits.
        /// </summary>
        public static bool IsValidMfrDate(System.DateTime MfrDate, ref string Reason) {
            if ((MfrDate.Year < MinYear | MaxYear < MfrDate.Year)) {
                Reason = "Mfr Date is Out-of-Range";
                return false;
            }

            Reason = null;
            return true;
        }
        
        public static bool IsValidShift(uint Shift, ref string Reason) {
            if ((Shift < MinShift | MaxShift < Shift)) {
                Reason = "Shift is Out-of-Range";
                return false;
            }

            Reason = null;
            return true;
        }
        
        public static bool IsValidSerialNumber(uint SerialNumber, ref string Reason) {
            if ((SerialNumber < MinSerialNumber | MaxSerialNumber < SerialNumber)) {
                Reason = "Serial Number is Out-of-Range";
                return false;
            }

            Reason = null;
            return true;
        }
    }
}
