/*
 * Calls Format and Argument decoding members directly on hand-built records, with no packet or
 * payload offset involved.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Zentevik.Obtedex.TherapyParsing.BitArgumentParser;

namespace BitArgumentParser.Tests
{
    public class DecodingTests
    {
        [Fact]
        public void DecodesArgumentAcrossTwoBytesAndWholeRecord()
        {
            Format format = TestFormats.Load()[1];
            List<byte> record = new List<byte> { 0x11, 0xAB, 0xCD };

            Assert.Equal(new byte[] { 0x0A, 0x0C }, format["value"].GetValueForArgument(record));
            Dictionary<string, List<byte>> arguments = format.ProcessArguments(record);
            // The keys come in the order the arguments are declared in format 1.
            Assert.Equal(new[] { "code", "value" }, arguments.Keys);
            Assert.Equal(new byte[] { 0x11 }, arguments["code"]);
        }

        [Fact]
        public void ArgumentRules()
        {
            Format format = TestFormats.Load()[3];

            // pad sets minReturnedBytes to 2 but masks only one byte, and the expected result has
            // two bytes, ending in 00.
            Assert.Equal(new byte[] { 0x05, 0x00 }, format["pad"].GetValueForArgument(new List<byte> { 0x5B }));
            Assert.Equal(new byte[] { 0x62, 0x15, 0x19 }, format["wide"].GetValueForArgument(new List<byte> { 0x11, 0xAB, 0xCD }));
            // gap names ordinals 0 and 2, yet only the ordinal 0 byte is expected.
            Assert.Equal(new byte[] { 0x11 }, format["gap"].GetValueForArgument(new List<byte> { 0x11, 0x22, 0x33 }));
            // dup names ordinal 0 twice, and that must throw ArgumentException.
            Assert.Throws<ArgumentException>(() => format["dup"].GetValueForArgument(new List<byte> { 0x11 }));
        }

        [Fact]
        public void TestsReservedIndicator()
        {
            Format format = TestFormats.Load()[3];

            Assert.True(format.IsReservedIndicatorOn(new byte[] { 0x01 }));
            Assert.False(format.IsReservedIndicatorOn(new byte[] { 0xFE }));
        }
    }
}
