/*
 * Holds a seven-value record that ReadBuff fills from a ByteBuffer in a fixed order, four ints and
 * three strings, with one property for each value. Until ReadBuff runs, the ints are 0 and the
 * strings null. WriteBuff returns true without writing.
 */
using Selrifen.NetWorker;

public class T_funMatchBean : BeanExcel
{
    private int id;
    private string name;
    private int picture;
    private int fighting;
    private int upgrade;
    private string reward;
    private string aiLV;
    public T_funMatchBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        name = ReadString(buf);
        // picture is read with ReadInt in this bean, not ReadString, so it holds a number rather
        // than text.
        picture = ReadInt(buf);
        fighting = ReadInt(buf);
        upgrade = ReadInt(buf);
        reward = ReadString(buf);
        aiLV = ReadString(buf);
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
    public int Picture
    {
        get{ return picture;}
        set{ picture = value;}
    }
    public int Fighting
    {
        get{ return fighting;}
        set{ fighting = value;}
    }
    public int Upgrade
    {
        get{ return upgrade;}
        set{ upgrade = value;}
    }
    public string Reward
    {
        get{ return reward;}
        set{ reward = value;}
    }
    public string AiLV
    {
        get{ return aiLV;}
        set{ aiLV = value;}
    }
}
