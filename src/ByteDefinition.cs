/*
 * Maps one record byte, by its ordinal among the kept bytes, to a hex mask whose first byte the
 * parser applies.
 */
using System.Xml.Serialization;

namespace Zentevik.Obtedex.TherapyParsing.BitArgumentParser
{
    public class ByteDefinition
    {
        [XmlAttribute("ordinal")]
        public uint Ordinal;

        [XmlAttribute("mask", DataType = "hexBinary")]
        public byte[] BitMask;
    }
}
