/*
 * Holds a string id and an int value, which ReadBuff reads from a ByteBuffer in that order. The
 * Value setter needs this.value because the field shares its name with the setter's parameter.
 */
using Selrifen.NetWorker;

public class T_nameBean : BeanExcel
{
    private string id;
    private int value;
    public T_nameBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadString(buf);
        value = ReadInt(buf);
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
    public int Value
    {
        get{ return value;}
        set{ this.value = value;}
    }
}
