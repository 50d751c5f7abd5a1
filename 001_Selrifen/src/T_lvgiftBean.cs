/*
 * Holds a ten-value record that ReadBuff reads from a ByteBuffer in a fixed order: int id, string
 * name, int lv, string goods, then six ints. Each value has a matching property. WriteBuff returns
 * true without writing.
 */
using Selrifen.NetWorker;

public class T_lvgiftBean : BeanExcel
{
    private int id;
    private string name;
    private int lv;
    private string goods;
    /// <summary>
    /// icon is an int in this bean, not a string, so it is read with ReadInt.
    /// </summary>
    private int icon;
    private int currency_type;
    private int price;
    private int discount;
    private int times;
    private int aging;
    public T_lvgiftBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        name = ReadString(buf);
        lv = ReadInt(buf);
        goods = ReadString(buf);
        icon = ReadInt(buf);
        // The last six columns are all ints read back to back. Nothing marks where one ends, so
        // swapping two of them in the data silently swaps their values.
        currency_type = ReadInt(buf);
        price = ReadInt(buf);
        discount = ReadInt(buf);
        times = ReadInt(buf);
        aging = ReadInt(buf);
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
    public int Lv
    {
        get{ return lv;}
        set{ lv = value;}
    }
    public string Goods
    {
        get{ return goods;}
        set{ goods = value;}
    }
    public int Icon
    {
        get{ return icon;}
        set{ icon = value;}
    }
    public int Currency_type
    {
        get{ return currency_type;}
        set{ currency_type = value;}
    }
    public int Price
    {
        get{ return price;}
        set{ price = value;}
    }
    public int Discount
    {
        get{ return discount;}
        set{ discount = value;}
    }
    public int Times
    {
        get{ return times;}
        set{ times = value;}
    }
    public int Aging
    {
        get{ return aging;}
        set{ aging = value;}
    }
}
