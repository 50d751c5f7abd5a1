using Selrifen.NetWorker;

public class T_oceanlibraryBean : BeanExcel
{
    private string id;
    private int library_id;
    private string name;
    private string icon;
    private string picture;
    private int picture_1;
    private string reward;
    public T_oceanlibraryBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadString(buf);
        library_id = ReadInt(buf);
        name = ReadString(buf);
        icon = ReadString(buf);
        picture = ReadString(buf);
        picture_1 = ReadInt(buf);
        reward = ReadString(buf);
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
    public int Library_id
    {
        get{ return library_id;}
        set{ library_id = value;}
    }
    public string Name
    {
        get{ return name;}
        set{ name = value;}
    }
    public string Icon
    {
        get{ return icon;}
        set{ icon = value;}
    }
    public string Picture
    {
        get{ return picture;}
        set{ picture = value;}
    }
    public int Picture_1
    {
        get{ return picture_1;}
        set{ picture_1 = value;}
    }
    public string Reward
    {
        get{ return reward;}
        set{ reward = value;}
    }
}
