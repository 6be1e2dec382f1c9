/*
 * Extracts one named argument from a record's bytes. The bytes at the consecutive ordinals listed
 * in ByteDefinitions are masked and shifted together through ByteManipulator, then zero-padded up
 * to MinReturnedBytes. Format.ProcessArguments calls GetValueForArgument once per argument,
 * passing the same record bytes each time.
 */
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Zentevik.Obtedex.TherapyParsing.BitArgumentParser
{
    public class Argument
    {
        [XmlAttribute("name")]
        public string name;


        [XmlAttribute("minReturnedBytes")]
        public int MinReturnedBytes;

        [XmlElement("byte")]
        public List<ByteDefinition> ByteDefinitions;

        public List<byte> GetValueForArgument(List<byte> data)
        {
            // Keyed by ordinal, so Dictionary.Add throws ArgumentException when two byte
            // definitions share an ordinal.
            Dictionary<uint, ByteDefinition> indexesToMask = new Dictionary<uint, ByteDefinition>();
            foreach (ByteDefinition bdef in ByteDefinitions)
            {
                indexesToMask.Add(bdef.Ordinal, bdef);
            }

            List<byte> bytes = new List<byte>();
            bool startedProcessing = false;
            int shift = 0;
            byte[] inputBytes = data.ToArray();

            // Collects masked bytes from the first mapped index onward and stops at the first
            // unmapped index after it, so ordinals 2 and 4 yield only the byte at 2.
            for (uint i = 0; i < data.Count; i++)
            {
                if (indexesToMask.ContainsKey(i))
                {
                    startedProcessing = true;
                    ByteDefinition bdef = indexesToMask[i];

                    byte returnByte = (byte)(inputBytes[i] & bdef.BitMask[0]);

                    // This is overwritten for each byte, so only the mask of the last collected
                    // byte sets the shift.
                    shift = ByteManipulator.GetShift(bdef.BitMask[0]);

                    bytes.Add(returnByte);
                }
                else if (startedProcessing)
                    break;
            }
            // The list is reversed around the shift call, so ShiftByteListRight sees the bytes in
            // the opposite order and the result comes back in ordinal order.
            bytes.Reverse();
            bytes = ByteManipulator.ShiftByteListRight(bytes, shift);

            bytes.Reverse();


            if (bytes.Count < MinReturnedBytes)
            {
                // Zeros go at the end: two collected bytes with MinReturnedBytes 4 return four
                // bytes, and the last two are zero.
                int extraBytesNeeded = MinReturnedBytes - bytes.Count;
                AddPadBytes(bytes, extraBytesNeeded);
            }

            return bytes;
        }

        private static void AddPadBytes(List<byte> inputbytes, int bytestoadd)
        {
            for (int i = 1; i <= bytestoadd; i++)
            {
                inputbytes.Add(0);
            }
        }
    }
}
