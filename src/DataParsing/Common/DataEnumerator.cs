namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    /// <summary>
    /// Walks data[start] to data[start + length - 1]; it starts before start, so the first
    /// MoveNext lands on start. The Try members never throw and may pass the end.
    /// </summary>
    public class DataEnumerator
    {
        private readonly byte[] data;
        private readonly int end;

        public DataEnumerator(byte[] data, int start, int length)
        {
            this.data = data;
            end = start + length;
            CurrentPosition = start - 1;
        }

        /// <summary>
        /// Index in data of the current byte.
        /// </summary>
        public int CurrentPosition { get; private set; }

        public byte CurrentByte
        {
            get
            {
                return data[CurrentPosition];
            }
        }

        /// <summary>
        /// One step on; true while the position is inside the payload.
        /// </summary>
        public bool MoveNext()
        {
            CurrentPosition++;
            return CurrentPosition < end;
        }

        /// <summary>
        /// One step on, and the byte there, or 0 past the payload.
        /// </summary>
        public byte TryGetNext()
        {
            return MoveNext() ? CurrentByte : (byte)0;
        }

        public void TryMoveNext()
        {
            TryMove(1);
        }

        public void TryMove(int count)
        {
            CurrentPosition += count;
        }
    }
}
