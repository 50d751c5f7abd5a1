/*
 * Holds a three-value record, int id, string price and int energy, which ReadBuff reads from a
 * ByteBuffer in that order. price is kept as text, so any arithmetic on it needs the caller to
 * parse it first.
 */
using Selrifen.NetWorker;

public class T_energyBean : BeanExcel
{
    private int id;
    private string price;
    private int energy;
    public T_energyBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        price = ReadString(buf);
        energy = ReadInt(buf);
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
    public string Price
    {
        get{ return price;}
        set{ price = value;}
    }
    public int Energy
    {
        get{ return energy;}
        set{ energy = value;}
    }
}
