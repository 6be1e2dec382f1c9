/*
 * Describes one record layout read from XML: its id, its byte size, the indexes of raw bytes to
 * drop, and its named arguments. ProcessArguments runs every argument over the same record bytes
 * and builds a name-to-bytes map. IsReservedIndicatorOn tests one flag bit, derived from the
 * reserved argument's mask, against the first raw byte.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common;
using System.Collections.Specialized;

namespace Zentevik.Obtedex.TherapyParsing.BitArgumentParser
{
    public class Format
    {
        [XmlAttribute("id")]
        public uint ID;
        [XmlAttribute("size")]
        public uint Size;

        [XmlElement("description")]
        public string Description;

        [XmlArray("skipRawBytes")]
        [XmlArrayItem("byte")]
        public List<int> skippedBytes;

        [XmlArray("arguments")]
        [XmlArrayItem("argument")]
        public List<Argument> Arguments;

        public Argument this[string name]
        {
            get
            {
                return GetArgumentByName(name);
            }
        }

        /// <summary>
        /// A linear scan that returns the first argument with a matching name, or null when none
        /// matches.
        /// </summary>
        public Argument GetArgumentByName(string name)
        {
            foreach (Argument argument in Arguments)
            {
                if (argument.name == name)
                {
                    return argument;
                }
            }
            return null;
        }
        public Dictionary<string, List<byte>> ProcessArguments(List<byte> data)
        {
            Dictionary<string, List<byte>> retArgs = new Dictionary<string, List<byte>>();

            foreach (Argument arg in Arguments)
            {
                // Dictionary.Add throws ArgumentException when two arguments share a name.
                retArgs.Add(arg.name, arg.GetValueForArgument(data));
            }

            return retArgs;
        }
        public bool IsReservedIndicatorOn(byte[] reservedData, string reservedAttributeName = "reserved")
        {
            // An unknown name gives null here, and the next line then throws
            // NullReferenceException.
            var reserveArg = this[reservedAttributeName];
            var reservedByteMask = reserveArg.ByteDefinitions[0].BitMask[0];
            int leftMostOnBit = ByteManipulator.GetLeftmostOnBit(reservedByteMask);
            int shiftValue = ByteManipulator.GetShift(reservedByteMask);
            BitVector32 reservedVector = new BitVector32(0);
            // CreateMask gives 1 and each chained call doubles the previous mask, so sections 1 to
            // 7 are the bits 1, 2, 4 and so on up to 64.
            int matchSection1 = BitVector32.CreateMask();
            int matchSection2 = BitVector32.CreateMask(matchSection1);
            int matchSection3 = BitVector32.CreateMask(matchSection2);
            int matchSection4 = BitVector32.CreateMask(matchSection3);
            int matchSection5 = BitVector32.CreateMask(matchSection4);
            int matchSection6 = BitVector32.CreateMask(matchSection5);
            int matchSection7 = BitVector32.CreateMask(matchSection6);
            // A value k from 1 to 7 sets mask 1 << (k - 1), so 3 selects 4. Any other value leaves
            // the vector at zero, and the method then returns false.
            switch (leftMostOnBit >> shiftValue)
            {
                case 1:
                    reservedVector[matchSection1] = true;
                    break;
                case 2:
                    reservedVector[matchSection2] = true;
                    break;
                case 3:
                    reservedVector[matchSection3] = true;
                    break;
                case 4:
                    reservedVector[matchSection4] = true;
                    break;
                case 5:
                    reservedVector[matchSection5] = true;
                    break;
                case 6:
                    reservedVector[matchSection6] = true;
                    break;
                case 7:
                    reservedVector[matchSection7] = true;
                    break;
            }
            // Only the first byte of reservedData is tested.
            if ((reservedData[0] & reservedVector.Data) != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
          
        }
    }
}
