namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Interfaces
{
    /// <summary>
    /// A caller's packet whose payload FormatConfiguration.ParsePacket reads record by record.
    /// </summary>
    public interface IFormatParsable
    {
        /// <summary>
        /// The whole packet.
        /// </summary>
        byte[] RawUDFData { get; }

        /// <summary>
        /// Index in RawUDFData of the first payload byte.
        /// </summary>
        int PayloadStart { get; }

        int PayloadLength { get; }

        /// <summary>
        /// Format or event code of the record that starts at that index of RawUDFData.
        /// </summary>
        uint GetFormatId(int position);
    }
}
