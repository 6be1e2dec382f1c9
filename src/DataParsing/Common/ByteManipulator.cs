using System.Collections.Generic;

namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// Bit helpers for masked argument bytes.
    /// </summary>
    public static class ByteManipulator
    {
        /// <summary>
        /// Number of zero bits below the mask's lowest set bit; 0 for a zero mask.
        /// </summary>
        public static int GetShift(byte mask)
        {
            int shift = 0;
            while (mask != 0 && (mask & (1 << shift)) == 0)
            {
                shift++;
            }
            return shift;
        }

        /// <summary>
        /// Value of the mask's highest set bit; 0 for a zero mask.
        /// </summary>
        public static int GetLeftmostOnBit(byte mask)
        {
            int bit = 0x80;
            while (bit != 0 && (mask & bit) == 0)
            {
                bit >>= 1;
            }
            return bit;
        }

        /// <summary>
        /// Shifts a number held most significant byte first right by shift bits (0 to 7); each
        /// byte's low bits move into the top of the next byte and those leaving the last are dropped.
        /// </summary>
        public static List<byte> ShiftByteListRight(List<byte> bytes, int shift)
        {
            List<byte> shifted = new List<byte>(bytes.Count);
            int carry = 0;
            foreach (byte b in bytes)
            {
                shifted.Add((byte)((carry << (8 - shift)) | (b >> shift)));
                carry = b & ((1 << shift) - 1);
            }
            return shifted;
        }
    }
}
