/*
 * Holds a four-value record: ints id and condition, a string reward and an int kind, which
 * ReadBuff reads from a ByteBuffer in that order. WriteBuff returns true without writing. Until
 * ReadBuff runs, the ints are 0 and reward is null.
 */
using Selrifen.NetWorker;

public class T_integralBean : BeanExcel
{
    private int id;
    private int condition;
    private string reward;
    private int kind;
    public T_integralBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        condition = ReadInt(buf);
        reward = ReadString(buf);
        kind = ReadInt(buf);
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
    public int Condition
    {
        get{ return condition;}
        set{ condition = value;}
    }
    public string Reward
    {
        get{ return reward;}
        set{ reward = value;}
    }
    public int Kind
    {
        get{ return kind;}
        set{ kind = value;}
    }
}
