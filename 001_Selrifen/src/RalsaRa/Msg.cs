/*
 * Carries a ushort message type, a byte array and a byte count.
 */
namespace RalsaRa
{
    public class Msg
    {
        public ushort type;
        public byte[] data;
        public int dataBytes;
    }
}
