/*
 * Holds a five-value record, a string id then four ints (type, time, gold and diamond), which
 * ReadBuff reads from a ByteBuffer in that order. The id is text, not a number, so it is compared
 * as a string. WriteBuff returns true without writing.
 */
using System;
using Selrifen.NetWorker;

public class T_lotterBean : BeanExcel
{
    private string id;
    private int type;
    private int time;
    private int gold;
    private int diamond;
    public T_lotterBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadString(buf);
        type = ReadInt(buf);
        time = ReadInt(buf);
        gold = ReadInt(buf);
        diamond = ReadInt(buf);
        return true;
    }
    public override bool WriteBuff(ByteBuffer buf)
    {
        return true;
    }
    public string Id
    {
        get{ return id;}
        set{ id = value;}
    }
    public int Type
    {
        get{ return type;}
        set{ type = value;}
    }
    public int Time
    {
        get{ return time;}
        set{ time = value;}
    }
    public int Gold
    {
        get{ return gold;}
        set{ gold = value;}
    }
    public int Diamond
    {
        get{ return diamond;}
        set{ diamond = value;}
    }
}
