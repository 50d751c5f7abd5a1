using Selrifen.NetWorker;

public class T_toolsbufBean : BeanExcel
{
    private int id;
    private int buffType;
    private int buffTime;
    private string buffEffect;
    public T_toolsbufBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        buffType = ReadInt(buf);
        buffTime = ReadInt(buf);
        buffEffect = ReadString(buf);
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
    public int BuffType
    {
        get{ return buffType;}
        set{ buffType = value;}
    }
    public int BuffTime
    {
        get{ return buffTime;}
        set{ buffTime = value;}
    }
    public string BuffEffect
    {
        get{ return buffEffect;}
        set{ buffEffect = value;}
    }
}
