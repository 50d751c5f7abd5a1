/*
 * Holds a two-value record, an int id and a string cost, which ReadBuff reads from a ByteBuffer in
 * that order. WriteBuff leaves the buffer untouched and returns true.
 */
using Selrifen.NetWorker;

public class T_boxcostBean : BeanExcel
{
    private int id;
    private string cost;
    public T_boxcostBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        cost = ReadString(buf);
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
    public string Cost
    {
        get{ return cost;}
        set{ cost = value;}
    }
}
