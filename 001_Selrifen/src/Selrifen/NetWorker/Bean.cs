/*
 * Base for objects that serialize themselves into a ByteBuffer: each subclass implements WriteBuff
 * and ReadBuff by calling the protected helpers field by field. Reads must call them in the same
 * order as the writes, because nothing on the wire marks field boundaries. Ints, uints, shorts and
 * longs go through ProtobufUtil as varints. Strings and byte arrays are written as a varint length
 * followed by raw bytes, ids as 8 fixed big-endian bytes, and nested beans inline with no prefix.
 */
using System.Reflection;
using System.Text;

namespace Selrifen.NetWorker
{
    public abstract class Bean
    {
        public abstract bool WriteBuff(ByteBuffer buf);
        public abstract bool ReadBuff(ByteBuffer buf);


        protected Bean()
        {
        }

        protected void WriteInt(ByteBuffer buf, int value)
        {
            // Negative values are cast to uint first, so -1 takes five bytes; ReadInt casts the
            // decoded value back to -1.
            ProtobufUtil.WriteRawVarint32(buf, value);
        }
        protected void WriteInt(ByteBuffer buf, uint value)
        {
            ProtobufUtil.WriteRawVaruint32(buf, value);
        }
        protected void WriteString(ByteBuffer buf, string value)
        {
            // Null is written as length 0, so it reads back as an empty string rather than null.
            if (value == null)
            {
                ProtobufUtil.WriteRawVarint32(buf, 0);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            ProtobufUtil.WriteRawVarint32(buf, bytes.Length);
            buf.Put(bytes);
        }
        protected void WriteLong(ByteBuffer buf, long value)
        {
            // Encoded as an unsigned 64-bit varint, so any negative value takes ten bytes.
            ProtobufUtil.WriteRawVaruint64(buf, value);
        }
        protected void WriteBean(ByteBuffer buf, Bean value)
        {
            value.WriteBuff(buf);
        }
        protected void WriteShort(ByteBuffer buf, short value)
        {
            ProtobufUtil.WriteRawVarint32(buf, value);
        }
        protected void WriteSbyte(ByteBuffer buf, sbyte value)
        {
            buf.Put((byte)value);
        }
        protected void WriteByte(ByteBuffer buf, byte value)
        {
            buf.Put(value);
        }
        protected void WriteBytes(ByteBuffer buf, byte[] value)
        {
            if (value == null)
            {
                ProtobufUtil.WriteRawVarint32(buf, 0);
                return;
            }
            ProtobufUtil.WriteRawVarint32(buf, value.Length);
            buf.Put(value);
        }
        protected void WriteId(ByteBuffer buf, long value)
        {
            buf.PutLong(value);
        }

        protected int ReadInt(ByteBuffer buf)
        {
            return ProtobufUtil.ReadRawVarint32(buf);
        }
        protected uint ReadUint(ByteBuffer buf)
        {
            return ProtobufUtil.ReadRawVaruint32(buf);
        }
        protected string ReadString(ByteBuffer buf)
        {
            int length = ProtobufUtil.ReadRawVarint32(buf);
            if (length <= 0)
            {
                return string.Empty;
            }
            // When the declared length exceeds what remains, the length prefix is already consumed
            // and empty is returned with the payload bytes left unread.
            if (buf.Remain() < length)
            {
                return string.Empty;
            }
            byte[] result = new byte[length];
            buf.Get(result);
            return Encoding.UTF8.GetString(result);
        }
        protected long ReadLong(ByteBuffer buf)
        {
            return ProtobufUtil.ReadRawVaruint64(buf);
        }
        protected long ReadId(ByteBuffer buf)
        {
            return buf.GetLong();
        }
        protected Bean ReadBean(ByteBuffer buf, string clazz)
        {
            // clazz must be the full name of a Bean type in the assembly that called this method;
            // the new instance is returned after its ReadBuff consumes its fields from buf.
            Bean obj = (Bean)Assembly.GetCallingAssembly().CreateInstance(clazz);

            obj.ReadBuff(buf);


            return obj;
        }
        protected short ReadShort(ByteBuffer buf)
        {
            // Truncates the varint back to 16 bits, restoring the sign written by WriteShort.
            return (short)ProtobufUtil.ReadRawVarint32(buf);
        }
        protected byte ReadByte(ByteBuffer buf)
        {
            return buf.Get();
        }
        protected sbyte ReadSbyte(ByteBuffer buf)
        {
            return (sbyte)buf.Get();
        }
        protected byte[] ReadBytes(ByteBuffer buf)
        {
            int length = ProtobufUtil.ReadRawVarint32(buf);
            if (length <= 0)
            {
                return new byte[0];
            }
            if (buf.Remain() < length)
            {
                return new byte[0];
            }
            byte[] result = new byte[length];
            buf.Get(result);
            return result;
        }
    }
}
