using Selrifen.NetWorker;

public class T_taskrewardBean : BeanExcel
{
    private int id;
    private string taskReward;
    public T_taskrewardBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        taskReward = ReadString(buf);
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
    public string TaskReward
    {
        get{ return taskReward;}
        set{ taskReward = value;}
    }
}
