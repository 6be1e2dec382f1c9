/*
 * Reports a packet that ParsePacket cannot match to, or fit into, its format configuration.
 */
using System;

namespace Zentevik.Obtedex.TherapyParsing.BitArgumentParser
{
    public class BitArgumentParserException : Exception
    {
        public BitArgumentParserException(string message)
            : base(message) { }
    }
}
