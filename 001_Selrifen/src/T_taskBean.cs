using Selrifen.NetWorker;

public class T_taskBean : BeanExcel
{
    private int id;
    private int taskType;
    private string taskTimes;
    private string taskReward;
    private int index;
    private int skipInterface;
    public T_taskBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        taskType = ReadInt(buf);
        taskTimes = ReadString(buf);
        taskReward = ReadString(buf);
        index = ReadInt(buf);
        skipInterface = ReadInt(buf);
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
    public int TaskType
    {
        get{ return taskType;}
        set{ taskType = value;}
    }
    public string TaskTimes
    {
        get{ return taskTimes;}
        set{ taskTimes = value;}
    }
    public string TaskReward
    {
        get{ return taskReward;}
        set{ taskReward = value;}
    }
    public int Index
    {
        get{ return index;}
        set{ index = value;}
    }
    public int SkipInterface
    {
        get{ return skipInterface;}
        set{ skipInterface = value;}
    }
}
