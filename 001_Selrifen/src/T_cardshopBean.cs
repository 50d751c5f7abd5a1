/*
 * Holds a thirteen-value record that ReadBuff reads from a ByteBuffer in a fixed order, six ints
 * and seven strings, with one property per value. Until ReadBuff runs, the ints are 0 and the
 * strings null. WriteBuff returns true without writing anything.
 */
using Selrifen.NetWorker;

public class T_cardshopBean : BeanExcel
{
    private int id;
    private string name;
    private int num;
    private int unlock;
    private int free;
    /// <summary>
    /// race is read with ReadString in this bean, so it must be compared as text, not as a number.
    /// </summary>
    private string race;
    private string noneCard;
    private int mark;
    private string picture;
    private string extractPic;
    private string cardDes;
    private string cardDes2;
    private int max;
    public T_cardshopBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        // The reads run in the buffer's column order. Moving any one of them shifts every value
        // after it into the wrong field.
        id = ReadInt(buf);
        name = ReadString(buf);
        num = ReadInt(buf);
        unlock = ReadInt(buf);
        free = ReadInt(buf);
        race = ReadString(buf);
        noneCard = ReadString(buf);
        mark = ReadInt(buf);
        picture = ReadString(buf);
        extractPic = ReadString(buf);
        cardDes = ReadString(buf);
        cardDes2 = ReadString(buf);
        // ReadBuff assigns fields one at a time, so if a read throws partway, the earlier fields
        // keep their new values and the later ones keep their old ones.
        max = ReadInt(buf);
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
    public int Num
    {
        get{ return num;}
        set{ num = value;}
    }
    public int Unlock
    {
        get{ return unlock;}
        set{ unlock = value;}
    }
    public int Free
    {
        get{ return free;}
        set{ free = value;}
    }
    public string Race
    {
        get{ return race;}
        set{ race = value;}
    }
    public string NoneCard
    {
        get{ return noneCard;}
        set{ noneCard = value;}
    }
    public int Mark
    {
        get{ return mark;}
        set{ mark = value;}
    }
    public string Picture
    {
        get{ return picture;}
        set{ picture = value;}
    }
    public string ExtractPic
    {
        get{ return extractPic;}
        set{ extractPic = value;}
    }
    public string CardDes
    {
        get{ return cardDes;}
        set{ cardDes = value;}
    }
    public string CardDes2
    {
        get{ return cardDes2;}
        set{ cardDes2 = value;}
    }
    public int Max
    {
        get{ return max;}
        set{ max = value;}
    }
}
