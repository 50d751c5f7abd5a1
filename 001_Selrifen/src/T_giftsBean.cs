/*
 * Holds a nine-value record that ReadBuff reads from a ByteBuffer in a fixed order: an int id,
 * three strings, then five ints. Each value is reached through a property with the same name and a
 * capital first letter. WriteBuff returns true without writing.
 */
using Selrifen.NetWorker;

public class T_giftsBean : BeanExcel
{
    private int id;
    private string name;
    private string gifts;
    private string randomGifts;
    private int randomType;
    private int randomNum;
    private int condition;
    private int receiveNun;
    private int receiveType;
    public T_giftsBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        name = ReadString(buf);
        // gifts and randomGifts are kept as the raw strings read from the buffer, with no parsing
        // in this class.
        gifts = ReadString(buf);
        randomGifts = ReadString(buf);
        // randomType and randomNum follow the two strings as ints. If either column's type changes
        // in the data, its read must switch between ReadInt and ReadString.
        randomType = ReadInt(buf);
        randomNum = ReadInt(buf);
        condition = ReadInt(buf);
        receiveNun = ReadInt(buf);
        receiveType = ReadInt(buf);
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
    public string Gifts
    {
        get{ return gifts;}
        set{ gifts = value;}
    }
    public string RandomGifts
    {
        get{ return randomGifts;}
        set{ randomGifts = value;}
    }
    public int RandomType
    {
        get{ return randomType;}
        set{ randomType = value;}
    }
    public int RandomNum
    {
        get{ return randomNum;}
        set{ randomNum = value;}
    }
    public int Condition
    {
        get{ return condition;}
        set{ condition = value;}
    }
    public int ReceiveNun
    {
        get{ return receiveNun;}
        set{ receiveNun = value;}
    }
    public int ReceiveType
    {
        get{ return receiveType;}
        set{ receiveType = value;}
    }
}
