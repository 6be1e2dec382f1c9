using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Interfaces;
using Zentevik.Obtedex.TherapyParsing.BitArgumentParser;

namespace BitArgumentParser.Tests
{
    /// <summary>
    /// The configuration the tests read, loaded as a caller loads it. Format 1 is a single record
    /// with byte 1 skipped, format 2 a dictionary record whose code (byte 0) is skipped, format 3
    /// holds arguments for the decoding rules.
    /// </summary>
    public static class TestFormats
    {
        public const string Xml = @"<formats>
  <format id='1' size='3'>
    <description>Single record</description>
    <skipRawBytes><byte>1</byte></skipRawBytes>
    <arguments>
      <argument name='code' minReturnedBytes='1'><byte ordinal='0' mask='FF'/></argument>
      <argument name='value' minReturnedBytes='2'><byte ordinal='1' mask='FF'/><byte ordinal='2' mask='F0'/></argument>
    </arguments>
  </format>
  <format id='2' size='2'>
    <skipRawBytes><byte>0</byte></skipRawBytes>
    <arguments>
      <argument name='a' minReturnedBytes='1'><byte ordinal='0' mask='FF'/></argument>
      <argument name='b' minReturnedBytes='1'><byte ordinal='1' mask='0C'/></argument>
    </arguments>
  </format>
  <format id='3' size='3'>
    <arguments>
      <argument name='pad' minReturnedBytes='2'><byte ordinal='0' mask='F0'/></argument>
      <argument name='wide' minReturnedBytes='0'><byte ordinal='0' mask='FF'/><byte ordinal='1' mask='FF'/><byte ordinal='2' mask='F8'/></argument>
      <argument name='gap' minReturnedBytes='0'><byte ordinal='0' mask='FF'/><byte ordinal='2' mask='FF'/></argument>
      <argument name='dup' minReturnedBytes='0'><byte ordinal='0' mask='FF'/><byte ordinal='0' mask='0F'/></argument>
      <argument name='reserved' minReturnedBytes='1'><byte ordinal='0' mask='10'/></argument>
    </arguments>
  </format>
</formats>";

        public static FormatConfiguration Load()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FormatConfiguration));
            return (FormatConfiguration)serializer.Deserialize(new StringReader(Xml));
        }
    }

    /// <summary>
    /// A caller's single-record packet: the record's code is the byte at its position.
    /// </summary>
    public class TestPacket : IFormatParsable
    {
        public TestPacket(byte[] data, int payloadStart, int payloadLength)
        {
            RawUDFData = data;
            PayloadStart = payloadStart;
            PayloadLength = payloadLength;
        }

        public byte[] RawUDFData { get; }
        public int PayloadStart { get; }
        public int PayloadLength { get; }

        public uint GetFormatId(int position)
        {
            return RawUDFData[position];
        }
    }

    /// <summary>
    /// A caller's dictionary packet, with the length of each event code's record.
    /// </summary>
    public class TestDictionaryPacket : TestPacket, IDictionaryPacket
    {
        private readonly Dictionary<uint, uint> sizes;

        public TestDictionaryPacket(byte[] data, Dictionary<uint, uint> sizes)
            : base(data, 0, data.Length)
        {
            this.sizes = sizes;
        }

        public uint GetEventDictionarySize(uint eventCode)
        {
            return sizes[eventCode];
        }
    }
}
