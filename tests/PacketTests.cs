/*
 * Runs ParsePacket on TestPacket and TestDictionaryPacket, checking the records produced and the
 * HasUnparsedData flag.
 */
using System.Collections.Generic;
using Xunit;
using Zentevik.Obtedex.TherapyParsing.BitArgumentParser;

namespace BitArgumentParser.Tests
{
    public class PacketTests
    {
        /// <summary>
        /// From index 1 this holds 01 (format 1), then EE as record byte 1, which format 1 skips,
        /// then AB CD and two trailing 77 bytes.
        /// </summary>
        private static readonly byte[] SinglePacket = { 0x99, 0x01, 0xEE, 0xAB, 0xCD, 0x77, 0x77 };

        [Fact]
        public void ParsesSingleRecordPacket()
        {
            FormatConfiguration.ParsePacketResult result = TestFormats.Load().ParsePacket(new TestPacket(SinglePacket, 1, 6));

            DataRecord record = Assert.Single(result.DataRecords);
            Assert.Equal(1u, record.FormatID);
            Assert.Equal(new byte[] { 0x01 }, record.Arguments["code"]);
            // This matches what DecodingTests expects for value from 11 AB CD, so EE is dropped
            // before ordinals are counted.
            Assert.Equal(new byte[] { 0x0A, 0x0C }, record.Arguments["value"]);
            Assert.True(result.HasUnparsedData);
        }

        [Fact]
        public void SingleRecordPacketEdges()
        {
            FormatConfiguration configuration = TestFormats.Load();

            // Length 4 ends right after CD, a start of 0 puts code 0x99 first, which TestFormats
            // has no format for, and length 3 stops before CD.
            Assert.False(configuration.ParsePacket(new TestPacket(SinglePacket, 1, 4)).HasUnparsedData);
            Assert.Throws<BitArgumentParserException>(() => configuration.ParsePacket(new TestPacket(SinglePacket, 0, 4)));
            Assert.Throws<BitArgumentParserException>(() => configuration.ParsePacket(new TestPacket(SinglePacket, 1, 3)));
        }

        [Fact]
        public void ParsesDictionaryPacketSkippingUnknownCodes()
        {
            // By these sizes the payload splits as 02 11 0C | 09 01 02 03 | 02 22 08, and code 9
            // has no format in TestFormats, so only two records are expected.
            byte[] data = { 0x02, 0x11, 0x0C, 0x09, 0x01, 0x02, 0x03, 0x02, 0x22, 0x08 };
            Dictionary<uint, uint> sizes = new Dictionary<uint, uint> { { 2, 3 }, { 9, 4 } };

            FormatConfiguration.ParsePacketResult result = TestFormats.Load().ParsePacket(new TestDictionaryPacket(data, sizes));

            Assert.Equal(2, result.DataRecords.Count);
            Assert.Equal(new byte[] { 0x11 }, result.DataRecords[0].Arguments["a"]);
            Assert.Equal(new byte[] { 0x03 }, result.DataRecords[0].Arguments["b"]);
            Assert.Equal(new byte[] { 0x22 }, result.DataRecords[1].Arguments["a"]);
            Assert.Equal(new byte[] { 0x02 }, result.DataRecords[1].Arguments["b"]);
            Assert.True(result.HasUnparsedData);
        }
    }
}
