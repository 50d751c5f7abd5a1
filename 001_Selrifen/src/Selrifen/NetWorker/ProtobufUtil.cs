/*
 * Reads and writes base-128 varints over a ByteBuffer: seven bits per byte, lowest group first,
 * with the high bit set on every byte except the last. All reads go through one 64-bit decoder and
 * are truncated to the requested width.
 */
namespace Selrifen.NetWorker
{
    public class ProtobufUtil
    {
        public ProtobufUtil()
        {
        }
        public static void WriteRawVarint32(ByteBuffer buf, int value)
        {
            WriteRawVaruint32(buf, (uint)value);
        }
        public static void WriteRawVaruint32(ByteBuffer buf, uint value)
        {
            while (true)
            {
                // Example: 300 has bits above the low seven, so it writes 0xAC (0x2C with the high
                // bit) and then 0x02, since 300 >> 7 = 2.
                if ((value & ~0x7Fu) == 0)
                {
                    WriteRawByte(buf, value);
                    return;
                }
                else
                {
                    WriteRawByte(buf, (value & 0x7Fu) | 0x80u);
                    value >>= 7;
                }
            }
        }
        public static void WriteRawVaruint64(ByteBuffer buf, long value)
        {
            while (true)
            {
                if ((value & ~0x7FL) == 0)
                {
                    WriteRawByte(buf, value);
                    return;
                }
                else
                {
                    WriteRawByte(buf, (value & 0x7FL) | 0x80L);
                    // Shifting as ulong brings in zeros, so a negative value ends after ten bytes
                    // instead of looping forever.
                    value = (long)((ulong)value >> 7);
                }
            }
        }
        private static void WriteRawByte(ByteBuffer buf, uint value)
        {
            WriteRawByte(buf, (byte)value);
        }
        private static void WriteRawByte(ByteBuffer buf, byte value)
        {
            buf.Put(value);
        }
        private static void WriteRawByte(ByteBuffer buf, long value)
        {
            WriteRawByte(buf, (byte)value);
        }
        public static int ReadRawVarint32(ByteBuffer buf)
        {
            return (int)ReadRawVarint64SlowPath(buf);
        }
        public static uint ReadRawVaruint32(ByteBuffer buf)
        {
            return (uint)ReadRawVarint64SlowPath(buf);
        }
        private static long ReadRawVarint64SlowPath(ByteBuffer buf)
        {
            long result = 0;
            // Shifts 0 through 63 allow at most ten bytes, matching the longest 64-bit encoding.
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRawByte(buf);
                result |= (long)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }

            // If all ten bytes carry the continuation bit, those bytes are consumed and 0 is
            // returned.
            return 0;
        }

        public static long ReadRawVaruint64(ByteBuffer buf)
        {
            return ReadRawVarint64SlowPath(buf);
        }
        private static byte ReadRawByte(ByteBuffer buf)
        {
            return buf.Get();
        }
    }
}
