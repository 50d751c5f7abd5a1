/*
 * Holds a record of four ints, id, type, position and library, which ReadBuff reads from a
 * ByteBuffer with ReadInt in that order. All four stay 0 until ReadBuff runs, and WriteBuff
 * returns true without writing anything.
 */
using System;
using Selrifen.NetWorker;

public class T_mallBean : BeanExcel
{
    private int id;
    private int type;
    private int position;
    private int library;
    public T_mallBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        type = ReadInt(buf);
        position = ReadInt(buf);
        library = ReadInt(buf);
        return true;
    }
    public override bool WriteBuff(ByteBuffer buf)
    {
        return true;
    }
    public int Id
    {
        get{ return id;}
        set{ id = value;}
    }
    public int Type
    {
        get{ return type;}
        set{ type = value;}
    }
    public int Position
    {
        get{ return position;}
        set{ position = value;}
    }
    public int Library
    {
        get{ return library;}
        set{ library = value;}
    }
}
