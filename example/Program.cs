/*
 * Reads a FormatConfiguration from formats.xml beside the executable, parses one single-record
 * packet and one dictionary packet, and prints each record's format ID and hex arguments, then
 * whether data was left unparsed. Packet gives the parser a one-byte header and a payload from
 * index 1, and DictionaryPacket adds a fixed record length for each event code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Interfaces;
using Zentevik.Obtedex.TherapyParsing.BitArgumentParser;

namespace Example
{
    /// <summary>
    /// A caller's packet: a one-byte header, then the payload, whose records start with their code.
    /// </summary>
    public class Packet : IFormatParsable
    {
        public Packet(params byte[] data)
        {
            RawUDFData = data;
        }

        public byte[] RawUDFData { get; }
        public int PayloadStart { get { return 1; } }
        public int PayloadLength { get { return RawUDFData.Length - 1; } }

        public uint GetFormatId(int position)
        {
            return RawUDFData[position];
        }
    }

    /// <summary>
    /// A caller's dictionary packet, knowing the length of each event code's record.
    /// </summary>
    public class DictionaryPacket : Packet, IDictionaryPacket
    {
        /// <summary>
        /// Event codes 16 and 32 (0x10 and 0x20) take 3 and 2 bytes, code byte included; for any
        /// other code the Dictionary indexer throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<uint, uint> Sizes = new Dictionary<uint, uint> { { 16, 3 }, { 32, 2 } };

        public DictionaryPacket(params byte[] data)
            : base(data) { }

        public uint GetEventDictionarySize(uint eventCode)
        {
            return Sizes[eventCode];
        }
    }

    public static class Program
    {
        public static void Main()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(FormatConfiguration));
            FormatConfiguration configuration;
            // The using block closes the file as soon as Deserialize returns, before any packet is
            // parsed.
            using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "formats.xml")))
            {
                configuration = (FormatConfiguration)serializer.Deserialize(stream);
            }

            Print("Single-record packet", configuration.ParsePacket(new Packet(0xA0, 0x01, 0x00, 0x78, 0x5F)));
            // After header B0, the payload 10 2C 01 | 20 07 | 10 05 12 splits by Sizes into
            // records of 3, 2 and 3 bytes, which use all 8 payload bytes.
            Print("Dictionary packet", configuration.ParsePacket(new DictionaryPacket(0xB0, 0x10, 0x2C, 0x01, 0x20, 0x07, 0x10, 0x05, 0x12)));
        }

        private static void Print(string title, FormatConfiguration.ParsePacketResult result)
        {
            Console.WriteLine(title);
            foreach (DataRecord record in result.DataRecords)
            {
                Console.WriteLine("  format " + record.FormatID);
                foreach (KeyValuePair<string, List<byte>> argument in record.Arguments)
                {
                    Console.WriteLine("    " + argument.Key + ": " + Convert.ToHexString(argument.Value.ToArray()));
                }
            }
            Console.WriteLine("  HasUnparsedData: " + result.HasUnparsedData);
        }
    }
}
