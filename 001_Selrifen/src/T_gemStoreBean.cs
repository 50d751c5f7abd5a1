/*
 * Holds a thirteen-value record that ReadBuff reads from a ByteBuffer in a fixed order: five
 * strings starting with a string id, then four ints, then the four strings des01 to des04. Each
 * value has a property. Before ReadBuff the strings are null and the ints 0. WriteBuff returns
 * true and writes nothing.
 */
using Selrifen.NetWorker;

public class T_gemStoreBean : BeanExcel
{
    /// <summary>
    /// id is a string in this bean, so it is compared as text, not as a number.
    /// </summary>
    private string id;
    private string name;
    private string gemName;
    private string icon;
    private string reward;
    private int therReaward;
    private int price;
    private int on;
    private int limit;
    private string des01;
    private string des02;
    private string des03;
    private string des04;
    public T_gemStoreBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadString(buf);
        name = ReadString(buf);
        gemName = ReadString(buf);
        icon = ReadString(buf);
        reward = ReadString(buf);
        // Here the reads switch from ReadString to ReadInt for four columns. Reading therReaward
        // as a string would misalign every field after it.
        therReaward = ReadInt(buf);
        price = ReadInt(buf);
        on = ReadInt(buf);
        limit = ReadInt(buf);
        // The last four columns are strings again, read in numeric order from des01 to des04.
        des01 = ReadString(buf);
        des02 = ReadString(buf);
        des03 = ReadString(buf);
        des04 = ReadString(buf);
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
    public string Name
    {
        get{ return name;}
        set{ name = value;}
    }
    public string GemName
    {
        get{ return gemName;}
        set{ gemName = value;}
    }
    public string Icon
    {
        get{ return icon;}
        set{ icon = value;}
    }
    public string Reward
    {
        get{ return reward;}
        set{ reward = value;}
    }
    public int TherReaward
    {
        get{ return therReaward;}
        set{ therReaward = value;}
    }
    public int Price
    {
        get{ return price;}
        set{ price = value;}
    }
    public int On
    {
        get{ return on;}
        set{ on = value;}
    }
    public int Limit
    {
        get{ return limit;}
        set{ limit = value;}
    }
    public string Des01
    {
        get{ return des01;}
        set{ des01 = value;}
    }
    public string Des02
    {
        get{ return des02;}
        set{ des02 = value;}
    }
    public string Des03
    {
        get{ return des03;}
        set{ des03 = value;}
    }
    public string Des04
    {
        get{ return des04;}
        set{ des04 = value;}
    }
}
