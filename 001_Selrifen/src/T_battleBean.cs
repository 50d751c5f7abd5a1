/*
 * Holds one record of nine values that ReadBuff fills from a ByteBuffer in a fixed order, reading
 * four ints with ReadInt and five strings with ReadString. Code creates the bean with the empty
 * constructor, calls ReadBuff, then reads the values through the properties. Until ReadBuff runs,
 * the ints are 0 and the strings are null. WriteBuff returns true without touching the buffer.
 */
using Selrifen.NetWorker;

public class T_battleBean : BeanExcel
{
    private int id;
    private string name;
    private string picture;
    private int race;
    private int race_min;
    private string map_list;
    private string small_name;
    private string large_name;
    private int display;
    public T_battleBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        // Reads must follow the buffer's column order exactly. Swapping race and race_min, or a
        // string read with an int read, would shift every later field.
        id = ReadInt(buf);
        name = ReadString(buf);
        picture = ReadString(buf);
        race = ReadInt(buf);
        race_min = ReadInt(buf);
        map_list = ReadString(buf);
        small_name = ReadString(buf);
        large_name = ReadString(buf);
        display = ReadInt(buf);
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
    public string Picture
    {
        get{ return picture;}
        set{ picture = value;}
    }
    public int Race
    {
        get{ return race;}
        set{ race = value;}
    }
    public int Race_min
    {
        get{ return race_min;}
        set{ race_min = value;}
    }
    public string Map_list
    {
        get{ return map_list;}
        set{ map_list = value;}
    }
    public string Small_name
    {
        get{ return small_name;}
        set{ small_name = value;}
    }
    public string Large_name
    {
        get{ return large_name;}
        set{ large_name = value;}
    }
    public int Display
    {
        get{ return display;}
        set{ display = value;}
    }
}
