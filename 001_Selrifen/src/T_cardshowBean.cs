/*
 * Holds a record of four ints, id then one, two and three, which ReadBuff reads from a ByteBuffer
 * with ReadInt in that order. All four are 0 until it runs, and WriteBuff returns true without
 * writing.
 */
using Selrifen.NetWorker;

public class T_cardshowBean : BeanExcel
{
    private int id;
    private int one;
    private int two;
    private int three;
    public T_cardshowBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        one = ReadInt(buf);
        two = ReadInt(buf);
        three = ReadInt(buf);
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
    public int One
    {
        get{ return one;}
        set{ one = value;}
    }
    public int Two
    {
        get{ return two;}
        set{ two = value;}
    }
    public int Three
    {
        get{ return three;}
        set{ three = value;}
    }
}
