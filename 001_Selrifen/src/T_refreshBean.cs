using Selrifen.NetWorker;

public class T_refreshBean : BeanExcel
{
    private int id;
    private int type;
    private int time;
    private int number;
    private int currency;
    public T_refreshBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        type = ReadInt(buf);
        time = ReadInt(buf);
        number = ReadInt(buf);
        currency = ReadInt(buf);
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
    public int Time
    {
        get{ return time;}
        set{ time = value;}
    }
    public int Number
    {
        get{ return number;}
        set{ number = value;}
    }
    public int Currency
    {
        get{ return currency;}
        set{ currency = value;}
    }
}
