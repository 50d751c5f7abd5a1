/*
 * Holds an int id and a string pic, which ReadBuff reads from a ByteBuffer in that order.
 * WriteBuff returns true without writing.
 */
using Selrifen.NetWorker;

public class T_flagBean : BeanExcel
{
    private int id;
    private string pic;
    public T_flagBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        pic = ReadString(buf);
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
    public string Pic
    {
        get{ return pic;}
        set{ pic = value;}
    }
}
