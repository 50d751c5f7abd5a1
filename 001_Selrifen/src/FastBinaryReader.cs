/*
 * Each override moves a fixed-size number between the stream and a per-instance scratch array,
 * pinning the array so a typed pointer can reinterpret its first bytes in place. A stream written
 * by the writer reads back correctly only if the reader calls the matching members in the same
 * order on a machine with the same byte order, because nothing in the stream records types or
 * lengths. Strings, single bytes and other members still come from the base classes.
 */
using System.IO;

public class FastBinaryReader : BinaryReader
{
    /// <summary>
    /// This scratch array is reused by every read, so one reader must not be used from two threads
    /// at once; only the first 8 of its 32 bytes are ever touched.
    /// </summary>
    private byte[] _buffer = new byte[32];

    public FastBinaryReader(Stream input) : base(input)
    {
    }

    public FastBinaryReader(Stream input, System.Text.Encoding encoding) : base(input, encoding)
    {
    }

    public unsafe override double ReadDouble()
    {
        // This fills slots 0 to 7 of the scratch array, and the pointer cast then takes those 8
        // bytes as a double with no numeric conversion.
        base.Read(_buffer, 0, 8);
        fixed (byte* b = &_buffer[0])
        {
            return *((double*)b);
        }
    }

    public unsafe override short ReadInt16()
    {
        base.Read(_buffer, 0, 2);
        fixed (byte* b = &_buffer[0])
        {
            return *((short*)b);
        }
    }

    public unsafe override int ReadInt32()
    {
        int n = 0;
        while (n < 4)
        {
            int r = base.Read(_buffer, n, 4 - n);
            if (r == 0)
                throw new EndOfStreamException();
            n += r;
        }
        fixed (byte* b = &_buffer[0])
        {
            return *((int*)b);
        }
    }

    public unsafe override long ReadInt64()
    {
        base.Read(_buffer, 0, 8);
        fixed (byte* b = &_buffer[0])
        {
            return *((long*)b);
        }
    }

    public unsafe override float ReadSingle()
    {
        base.Read(_buffer, 0, 4);
        fixed (byte* b = &_buffer[0])
        {
            return *((float*)b);
        }
    }

    public unsafe override ushort ReadUInt16()
    {
        base.Read(_buffer, 0, 2);
        fixed (byte* b = &_buffer[0])
        {
            return *((ushort*)b);
        }
    }

    public unsafe override uint ReadUInt32()
    {
        base.Read(_buffer, 0, 4);
        fixed (byte* b = &_buffer[0])
        {
            return *((uint*)b);
        }
    }

    public unsafe override ulong ReadUInt64()
    {
        base.Read(_buffer, 0, 8);
        fixed (byte* b = &_buffer[0])
        {
            // Reading as long and casting keeps all 64 bits, so the stored bytes of long -1 come
            // back as 18446744073709551615.
            return (ulong)*((long*)b);
        }
    }
}

public class FastBinaryWriter : BinaryWriter
{
    /// <summary>
    /// This scratch array is shared by every write of this instance, just like the reader's.
    /// </summary>
    private byte[] _buffer = new byte[32];

    public FastBinaryWriter(Stream input) : base(input)
    {
    }

    public FastBinaryWriter(Stream input, System.Text.Encoding encoding) : base(input, encoding)
    {
    }

    public unsafe override void Write(double value)
    {
        // Pinning stops the collector from moving the array while the pointer stores the value's
        // bytes into slots 0 to 7.
        fixed (byte* b = &_buffer[0])
        {
            *((double*)b) = value;
        }
        base.Write(_buffer, 0, 8);
    }

    public unsafe override void Write(float value)
    {
        fixed (byte* b = &_buffer[0])
        {
            *((float*)b) = value;
        }
        base.Write(_buffer, 0, 4);
    }

    public unsafe override void Write(int value)
    {
        fixed (byte* b = &_buffer[0])
        {
            *((int*)b) = value;
        }
        base.Write(_buffer, 0, 4);
    }

    public unsafe override void Write(long value)
    {
        fixed (byte* b = &_buffer[0])
        {
            *((long*)b) = value;
        }
        base.Write(_buffer, 0, 8);
    }

    public unsafe override void Write(short value)
    {
        fixed (byte* b = &_buffer[0])
        {
            *((short*)b) = value;
        }
        base.Write(_buffer, 0, 2);
    }

    public unsafe override void Write(uint value)
    {
        // The signed store writes the same four bytes as the unsigned value, so 4294967295 goes
        // out as int -1 and ReadUInt32 turns it back into 4294967295.
        fixed (byte* b = &_buffer[0])
        {
            *((int*)b) = (int)value;
        }
        base.Write(_buffer, 0, 4);
    }

    public unsafe override void Write(ulong value)
    {
        fixed (byte* b = &_buffer[0])
        {
            *((long*)b) = (long)value;
        }
        base.Write(_buffer, 0, 8);
    }

    public unsafe override void Write(ushort value)
    {
        fixed (byte* b = &_buffer[0])
        {
            *((ushort*)b) = value;
        }
        base.Write(_buffer, 0, 2);
    }
}
