/*
 * Holds a record of three ints, lv, exp and spirit, which ReadBuff reads from a ByteBuffer in that
 * order. lv takes the first column where the other beans put an id. WriteBuff writes nothing.
 */
using Selrifen.NetWorker;

public class T_expBean : BeanExcel
{
    private int lv;
    private int exp;
    private int spirit;
    public T_expBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        lv = ReadInt(buf);
        exp = ReadInt(buf);
        spirit = ReadInt(buf);
        return true;
    }
    public override bool WriteBuff(ByteBuffer buf)
    {
        return true;
    }
    public int Lv
    {
        get{ return lv;}
        set{ lv = value;}
    }
    public int Exp
    {
        get{ return exp;}
        set{ exp = value;}
    }
    public int Spirit
    {
        get{ return spirit;}
        set{ spirit = value;}
    }
}
