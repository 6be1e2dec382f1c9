namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Interfaces
{
    /// <summary>
    /// A packet of many records, each starting with its event code.
    /// </summary>
    public interface IDictionaryPacket : IFormatParsable
    {
        /// <summary>
        /// How many bytes a record of that code takes, its event code's byte included.
        /// </summary>
        uint GetEventDictionarySize(uint eventCode);
    }
}
