/*
 * Growable big-endian byte buffer with a single cursor shared by writes and reads, tracked as
 * position, limit and capacity. Writes grow the array and push the limit forward as needed, while
 * reads throw once position reaches limit, so the usual cycle is write, Flip, then read. Compact
 * and Clear prepare it for more writes. Decompress inflates the unread bytes of one buffer into a
 * new one that is ready to read.
 */
using System;
using System.IO;

namespace Selrifen.NetWorker
{
    public class ByteBuffer
    {
        private byte[] bytes;
        private int position;
        private int capacity;
        private int limit;
        private bool isCompressed;

        public ByteBuffer(int size)
        {
            bytes = new byte[size];
            position = 0;
            capacity = size;
            // limit starts at the full size, so a fresh buffer reports size bytes remaining, all
            // zero, until Flip lowers it.
            limit = size;
        }
        public bool IsCompressed
        {
            get
            {
                return isCompressed;
            }
            set
            {
                isCompressed = value;
            }
        }
        public void Flip()
        {
            // Switches from writing to reading: after putting four ints into a new buffer,
            // position 16 becomes the limit and reading restarts at 0.
            limit = position;
            position = 0;
        }
        public void Rewind()
        {
            position = 0;
        }
        public int Remain()
        {
            return limit - position;
        }
        public int Position()
        {
            return position;
        }
        public int Limit()
        {
            return limit;
        }
        public byte[] ToBytes()
        {
            // Returns the whole backing array, including bytes past the limit; callers use
            // Position, Limit or Remain to know how much is meaningful.
            return bytes;
        }

        public void Put(byte value)
        {
            AutoExpand(1);
            bytes[ix(NextPutIndex())] = value;
        }
        public void Put(byte[] value)
        {
            Put(value, 0, value.Length);
        }
        public void Put(byte[] value, int start, int length)
        {
            AutoExpand(length);
            for (int i = 0; i < length; i++)
            {
                bytes[ix(NextPutIndex())] = value[start + i];
            }
        }
        public void PutInt(int value)
        {
            AutoExpand(4);
            bytes[ix(NextPutIndex())] = (byte)((int)(value >> 24) & 0xFF);
            bytes[ix(NextPutIndex())] = (byte)((int)(value >> 16) & 0xFF);
            bytes[ix(NextPutIndex())] = (byte)((int)(value >> 8) & 0xFF);
            bytes[ix(NextPutIndex())] = (byte)((int)value & 0xFF);
        }
        public void PutLong(long value)
        {
            AutoExpand(8);
            bytes[ix(NextPutIndex())] = (byte)((int)((long)(value >> 56) & 0xFF));
            bytes[ix(NextPutIndex())] = (byte)((int)((long)(value >> 48) & 0xFF));
            bytes[ix(NextPutIndex())] = (byte)((int)((long)(value >> 40) & 0xFF));
            bytes[ix(NextPutIndex())] = (byte)((int)((long)(value >> 32) & 0xFF));
            bytes[ix(NextPutIndex())] = (byte)((int)((long)(value >> 24) & 0xFF));
            bytes[ix(NextPutIndex())] = (byte)((int)((long)(value >> 16) & 0xFF));
            bytes[ix(NextPutIndex())] = (byte)((int)((long)(value >> 8) & 0xFF));
            bytes[ix(NextPutIndex())] = (byte)((int)((long)value & 0xFF));
        }
        public void PutShort(short value)
        {
            AutoExpand(2);
            bytes[ix(NextPutIndex())] = (byte)((int)(value >> 8) & 0xFF);
            bytes[ix(NextPutIndex())] = (byte)((int)(value >> 0) & 0xFF);
        }

        public byte Get()
        {
            // Reads share the cursor used by writes, so each read advances position and throws
            // once it reaches limit.
            return bytes[ix(NextPutIndex())];
        }
        public void Get(byte[] value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = bytes[ix(NextPutIndex())];
            }
        }
        public int GetInt()
        {
            int result = 0;
            // Bytes are read most significant first; the first byte ends up in the sign bit, so
            // values written by PutInt, including negatives, come back unchanged.
            result = ((result << 8) | (int)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (int)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (int)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (int)bytes[ix(NextPutIndex())]);
            return result;
        }
        public long GetLong()
        {
            long result = 0;
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            result = ((result << 8) | (long)bytes[ix(NextPutIndex())]);
            return result;
        }
        public short GetShort()
        {
            short result = 0;
            result = (short)((result << 8) | (int)bytes[ix(NextPutIndex())]);
            result = (short)((result << 8) | (int)bytes[ix(NextPutIndex())]);
            return result;
        }

        public static ByteBuffer Decompress(ByteBuffer buf)
        {
            try
            {
                // Drains everything left in buf, leaving its position at its limit.
                byte[] compressArray = new byte[buf.Remain()];
                buf.Get(compressArray);
                ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream input = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(new MemoryStream(compressArray));
                // Inflated output is copied in chunks of at most 1024 bytes into a buffer that
                // grows through Put.
                ByteBuffer inBuf = new ByteBuffer(1024);
                byte[] buffer = new byte[1024];
                int len = input.Read(buffer, 0, buffer.Length);
                while (len > 0)
                {
                    inBuf.Put(buffer, 0, len);
                    len = input.Read(buffer, 0, buffer.Length);
                }
                input.Close();
                // Flip leaves the result positioned at 0 with the limit at the inflated length.
                inBuf.Flip();
                return inBuf;
            }
            catch (Exception ex)
            {
                // Any failure while reading or inflating is logged and reported to the caller as
                // null.
                FLogger.LogException(ex);
                return null;
            }
        }

        private int NextPutIndex()
        {
            if (position >= limit)
            {
                throw new Exception("ByteBuffer越界");
            }
            return position++;
        }
        private void AutoExpand(int size)
        {
            int needCapacity = position + size;
            // Example: capacity 1024 with position 1020 and an 8-byte write needs 1028, so the
            // array grows to max(10240, 1028) = 10240. Growth is tenfold unless a single write
            // needs more.
            int expandCapacity = Math.Max(capacity * 10, needCapacity);
            if (needCapacity > capacity)
            {
                Capacity(expandCapacity);
            }
            // Writing past the current limit extends it, so writes never hit the bound that reads
            // throw on.
            if (needCapacity > limit)
            {
                limit = needCapacity;
            }
        }
        private void Capacity(int newcapacity)
        {
            byte[] newbytes = new byte[newcapacity];
            // Copies only the old capacity; the rest of the new array stays zero.
            Array.Copy(bytes, newbytes, capacity);
            bytes = newbytes;
            capacity = newcapacity;
        }
        private int ix(int x)
        {
            return x;
        }

        public void Compact()
        {
            // Example: limit 10 and position 4 move the 6 unread bytes to the front, then set
            // position to 6 and limit to capacity, so new writes append after them.
            Array.Copy(bytes, position, bytes, 0, Remain());
            position = Remain();
            limit = capacity;
            if (position > limit)
            {
                position = limit;
            }
        }
        public void Clear()
        {
            // Only the cursor and limit are reset; old bytes stay in the array.
            position = 0;
            limit = capacity;
        }
    }
}
