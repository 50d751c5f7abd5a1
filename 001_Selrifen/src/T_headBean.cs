/*
 * Holds a seven-value record that ReadBuff reads from a ByteBuffer in a fixed order, four ints and
 * three strings, with one property per value. WriteBuff writes nothing and returns true.
 */
using System;
using Selrifen.NetWorker;

public class T_headBean : BeanExcel
{
    private int id;
    private int type;
    /// <summary>
    /// cardId is a string even though its name ends in Id, so it is read with ReadString.
    /// </summary>
    private string cardId;
    private int size;
    private int limitTime;
    /// <summary>
    /// unlock and unlock_txt are both strings, read as a pair at the end of the record.
    /// </summary>
    private string unlock;
    private string unlock_txt;
    public T_headBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        type = ReadInt(buf);
        cardId = ReadString(buf);
        size = ReadInt(buf);
        limitTime = ReadInt(buf);
        unlock = ReadString(buf);
        unlock_txt = ReadString(buf);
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
    public string CardId
    {
        get{ return cardId;}
        set{ cardId = value;}
    }
    public int Size
    {
        get{ return size;}
        set{ size = value;}
    }
    public int LimitTime
    {
        get{ return limitTime;}
        set{ limitTime = value;}
    }
    public string Unlock
    {
        get{ return unlock;}
        set{ unlock = value;}
    }
    public string Unlock_txt
    {
        get{ return unlock_txt;}
        set{ unlock_txt = value;}
    }
}
