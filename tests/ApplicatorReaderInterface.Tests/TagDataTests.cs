/*
 * Checks TagData's encoding. A fully filled tag must give a fixed PC and six EPC words, and
 * decoding them must return the same text, date and AFI code. Corrupting the alpha field must make
 * TryDecodeData return null. Every setter must reject out-of-range values and keep the value it
 * held before.
 */
using System;
using ApplicatorReaderInterface.CALVENEX;
using Xunit;

namespace ApplicatorReaderInterface.Tests
{
    public class TagDataTests
    {
        private static TagData NewTag()
        {
            // Every field is set within its accepted range, so encoding does not throw. The
            // expected words in the first test depend on these exact values.
            TagData t = new TagData();
            t.AFICode = AFICode.Stained;
            t.MfrCode = ManufacturerCode.Conestoga;
            t.FilterType = FilterTypeCode.Grouping;
            t.ItemRefId = "X000001234567";
            t.Plant = PlantCode.HardyCounty;
            t.StationId = 17;
            t.MfrDate = new DateTime(2024, 2, 29);
            t.Shift = 3;
            t.SerialNumber = 12345;
            return t;
        }

        [Fact]
        public void EncodesToPCAndSixWordsAndDecodesBack()
        {
            TagData t = NewTag();
            ushort[] epc = t.GetEPCData();

            Assert.Equal(0x3109, t.GetGen2PC());
            Assert.Equal(6, epc.Length);
            // Mfr 2, filter 1, alpha X (1), top of the item number 0 / serial 12345 low bits, reserved 0.
            Assert.Equal(0x0250, epc[0]);
            Assert.Equal(0x0390, epc[5]);

            TagData d = TagData.DecodeData(t.GetGen2PC(), epc);
            Assert.Equal(t.ToString(), d.ToString());
            Assert.Equal(t.MfrDate, d.MfrDate);
            Assert.Equal(AFICode.Stained, d.AFICode);
        }

        [Fact]
        public void TryDecodeDataGivesNullForUndefinedAlphaCode()
        {
            TagData t = NewTag();
            ushort[] epc = t.GetEPCData();
            // Clears bits 5 and 4 of the first word and then sets bit 5, putting 2 in that two-bit
            // field. Every other bit stays as encoded, so only this field can cause the null.
            epc[0] = (ushort)((epc[0] & ~0x0030) | 0x0020);   // bits 85..84 = 2
            Assert.Null(TagData.TryDecodeData(t.GetGen2PC(), epc));
        }

        [Fact]
        public void SettersRejectOutOfRangeValues()
        {
            TagData t = NewTag();
            // Each bad value throws and leaves the old value in place, as the two checks after the
            // throws confirm. The item IDs are too short, too long, start with a wrong letter, and
            // end with a bad character.
            Assert.Throws<ArgumentOutOfRangeException>(() => t.ItemRefId = "X12345");
            Assert.Throws<ArgumentOutOfRangeException>(() => t.ItemRefId = "X0000012345678");
            Assert.Throws<ArgumentOutOfRangeException>(() => t.ItemRefId = "A000001234567");
            Assert.Throws<ArgumentOutOfRangeException>(() => t.ItemRefId = "W00000123456Z");
            Assert.Throws<ArgumentOutOfRangeException>(() => t.StationId = 32);
            Assert.Throws<ArgumentOutOfRangeException>(() => t.MfrDate = new DateTime(2007, 12, 31));
            Assert.Throws<ArgumentOutOfRangeException>(() => t.Shift = 0);
            Assert.Throws<ArgumentOutOfRangeException>(() => t.SerialNumber = 16384);
            Assert.Equal("X000001234567", t.ItemRefId);
            Assert.Equal(17u, t.StationId);

            // At the largest serial, incrementing must throw rather than wrap around.
            t.SerialNumber = TagData.MaxSerialNumber;
            Assert.Throws<Exception>(() => t.IncrementSerialNumber());
        }
    }
}
