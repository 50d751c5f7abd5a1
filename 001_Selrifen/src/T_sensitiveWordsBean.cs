using Selrifen.NetWorker;

public class T_sensitiveWordsBean : BeanExcel
{
    private int id;
    private string sensitiveWords;
    public T_sensitiveWordsBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        sensitiveWords = ReadString(buf);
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
    public string SensitiveWords
    {
        get{ return sensitiveWords;}
        set{ sensitiveWords = value;}
    }
}
