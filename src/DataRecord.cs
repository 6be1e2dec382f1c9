/*
 * Pairs a format id with its parsed arguments. The constructor stores the caller's dictionary
 * itself, so later changes to that dictionary show through.
 */
using System.Collections.Generic;

namespace Zentevik.Obtedex.TherapyParsing.BitArgumentParser
{
    public class DataRecord
    {
        public uint FormatID;
        public Dictionary<string, List<byte>> Arguments;

        public DataRecord(uint formatID, Dictionary<string, List<byte>> arguments)
        {
            FormatID = formatID;
            Arguments = arguments;
        }
    }
}
