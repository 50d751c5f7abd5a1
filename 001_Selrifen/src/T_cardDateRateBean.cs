/*
 * Holds a five-value record that ReadBuff reads from a ByteBuffer: an int id, then two pairs in
 * which an int column comes before a string column with the same name plus _1. The properties
 * expose each value, and WriteBuff writes nothing and returns true.
 */
using Selrifen.NetWorker;

public class T_cardDateRateBean : BeanExcel
{
    private int id;
    private int long_card;
    private string long_card_1;
    private int card;
    private string card_1;
    public T_cardDateRateBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        // Each int is read before its _1 string partner, so reversing a pair in the data misreads
        // both values.
        long_card = ReadInt(buf);
        long_card_1 = ReadString(buf);
        card = ReadInt(buf);
        card_1 = ReadString(buf);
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
    public int Long_card
    {
        get{ return long_card;}
        set{ long_card = value;}
    }
    public string Long_card_1
    {
        get{ return long_card_1;}
        set{ long_card_1 = value;}
    }
    public int Card
    {
        get{ return card;}
        set{ card = value;}
    }
    public string Card_1
    {
        get{ return card_1;}
        set{ card_1 = value;}
    }
}
