/*
 * Holds every format loaded under the formats XML root and splits a packet's payload into records.
 * ParsePacket walks a DataEnumerator over the payload and reads each record's format id at the
 * current position. It then works out the record's size, collects the record's bytes minus the
 * skipped indexes, and hands them to Format.ProcessArguments. Dictionary packets may step over
 * records whose format is unknown. Other packets need a configured format, and any bytes after
 * that record are skipped and flagged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Interfaces;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;
using System.Linq;

namespace Zentevik.Obtedex.TherapyParsing.BitArgumentParser
{
    [XmlRoot("formats")]
    public class FormatConfiguration
    {
        [XmlElement("format")]
        public List<Format> formats;

        public Format this[uint id]
        {
            get
            {
                return GetFormatById(id);
            }
        }

        /// <summary>
        /// A linear scan that returns the first format with a matching id, or null; ParsePacket
        /// treats null as an unknown record.
        /// </summary>
        public Format GetFormatById(uint id)
        {
            foreach (Format format in formats)
            {
                if (format.ID == id)
                {
                    return format;
                }
            }
            return null;
        }

        public ParsePacketResult ParsePacket(IFormatParsable packet)
        {
            List<DataRecord> recordsList = new List<DataRecord>();

            DataEnumerator packetDataEnumerator = new DataEnumerator(packet.RawUDFData, packet.PayloadStart, packet.PayloadLength);

            bool hasUnparsedData = false;

            while (packetDataEnumerator.MoveNext())
            {
                uint formatId = packet.GetFormatId(packetDataEnumerator.CurrentPosition);

                var format = this[formatId];

                uint formatSize;
                // Dictionary packets report each record's size themselves, so a record with an
                // unknown format can still be stepped over.
                if (packet is IDictionaryPacket)
                {
                    formatSize = ((IDictionaryPacket)packet).GetEventDictionarySize(formatId);
                }
                else
                {
                    if (format == null)
                        throw new BitArgumentParserException("Unable to find a configuration for Format/Event Code " + formatId);

                    // Size counts only the kept bytes, so the skipped indexes are added back: Size
                    // 6 with skippedBytes {0, 3} gives 8 raw bytes.
                    formatSize = format.Size + Convert.ToUInt16(format.skippedBytes.Count);

                    if (formatSize > packet.PayloadLength)
                        throw new BitArgumentParserException(string.Format("Unable to parse packet. Format configuration {0} for packet type {1} has more bytes defined than payload length.", format.ID, packet.GetType()));
                }

                // A null format reaches this point only for dictionary packets, since other
                // packets throw above.
                if (format == null)
                {
                    // Moves to the record's last byte so the loop's MoveNext lands on the next record.
                    packetDataEnumerator.TryMove((int)formatSize - 1);
                    hasUnparsedData = true;
                }
                else
                {
                    List<byte> recordBytes = new List<byte>();

                    // The enumerator already sits on index 0, so that byte is taken here rather
                    // than in the loop.
                    bool dataFormatSkippedFirstByte = format.skippedBytes.Contains(0);

                    if (!dataFormatSkippedFirstByte)
                        recordBytes.Add(packetDataEnumerator.CurrentByte);


                    // Runs through the last index of the record, whether or not index 0 is skipped.
                    for (var i = 1; i < formatSize; i++)
                    {
                        // Continuing the example, indexes 1, 2, 4, 5, 6 and 7 are kept, six bytes
                        // matching Size, and index 3 is passed over.
                        if (!format.skippedBytes.Contains(i))
                            recordBytes.Add(packetDataEnumerator.TryGetNext());
                        else
                            packetDataEnumerator.TryMoveNext();
                    }

                    if (!(packet is IDictionaryPacket))
                    {
                        // Any payload left after the one configured record is skipped and reported
                        // as unparsed.
                        if (formatSize < packet.PayloadLength)
                        {
                            packetDataEnumerator.TryMove((int)(packet.PayloadLength - formatSize));
                            hasUnparsedData = true;
                        }
                    }

                    DataRecord result = new DataRecord(formatId, format.ProcessArguments(recordBytes));

                    recordsList.Add(result);
                }
            }
            ParsePacketResult parseResult = new ParsePacketResult();
            parseResult.HasUnparsedData = hasUnparsedData;
            parseResult.DataRecords = recordsList;
            return parseResult;
        }

        /// <summary>
        /// HasUnparsedData is true when a dictionary record with an unknown format was skipped or
        /// when payload bytes followed a non-dictionary record.
        /// </summary>
        public struct ParsePacketResult
        {
            public bool HasUnparsedData;
            public List<DataRecord> DataRecords;
        }
    }
}
