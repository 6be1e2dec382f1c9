namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Interfaces
{
    /// <summary>
    /// A packet of many records, each starting with its event code.
    /// </summary>
    public interface IDictionaryPacket : IFormatParsable
    {
        /// <summary>
        /// How many bytes follow the event code's byte in a record of that code.
        /// </summary>
        uint GetEventDictionarySize(uint eventCode);
    }
}
