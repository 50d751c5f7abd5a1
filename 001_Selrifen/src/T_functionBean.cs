/*
 * Holds a record of an int id, a string name and two ints, type and value, which ReadBuff reads
 * from a ByteBuffer in that order.
 */
using System;
using Selrifen.NetWorker;

public class T_functionBean : BeanExcel
{
    private int id;
    private string name;
    private int type;
    private int value;
    public T_functionBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        name = ReadString(buf);
        type = ReadInt(buf);
        value = ReadInt(buf);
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
    public string Name
    {
        get{ return name;}
        set{ name = value;}
    }
    public int Type
    {
        get{ return type;}
        set{ type = value;}
    }
    public int Value
    {
        get{ return value;}
        // this.value names the field. A bare value here is the setter's parameter, so assigning to
        // it would leave the field unchanged. In the getter, value refers to the field.
        set{ this.value = value;}
    }
}
