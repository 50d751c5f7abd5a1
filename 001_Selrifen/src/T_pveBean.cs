using Selrifen.NetWorker;

public class T_pveBean : BeanExcel
{
    private string id;
    private string name;
    private int map;
    private int type;
    private int cost;
    private int clearance;
    private int front_id;
    private string icon;
    private int picture;
    private int pos_x;
    private int pos_y;
    private int pve_num;
    private string enemy_display;
    private int gold_reward1;
    private string card_reward1;
    private int gold_reward2;
    private string card_reward2;
    private int gold_reward3;
    private string card_reward3;
    public T_pveBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadString(buf);
        name = ReadString(buf);
        map = ReadInt(buf);
        type = ReadInt(buf);
        cost = ReadInt(buf);
        clearance = ReadInt(buf);
        front_id = ReadInt(buf);
        icon = ReadString(buf);
        picture = ReadInt(buf);
        pos_x = ReadInt(buf);
        pos_y = ReadInt(buf);
        pve_num = ReadInt(buf);
        enemy_display = ReadString(buf);
        gold_reward1 = ReadInt(buf);
        card_reward1 = ReadString(buf);
        gold_reward2 = ReadInt(buf);
        card_reward2 = ReadString(buf);
        gold_reward3 = ReadInt(buf);
        card_reward3 = ReadString(buf);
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
    public int Map
    {
        get{ return map;}
        set{ map = value;}
    }
    public int Type
    {
        get{ return type;}
        set{ type = value;}
    }
    public int Cost
    {
        get{ return cost;}
        set{ cost = value;}
    }
    public int Clearance
    {
        get{ return clearance;}
        set{ clearance = value;}
    }
    public int Front_id
    {
        get{ return front_id;}
        set{ front_id = value;}
    }
    public string Icon
    {
        get{ return icon;}
        set{ icon = value;}
    }
    public int Picture
    {
        get{ return picture;}
        set{ picture = value;}
    }
    public int Pos_x
    {
        get{ return pos_x;}
        set{ pos_x = value;}
    }
    public int Pos_y
    {
        get{ return pos_y;}
        set{ pos_y = value;}
    }
    public int Pve_num
    {
        get{ return pve_num;}
        set{ pve_num = value;}
    }
    public string Enemy_display
    {
        get{ return enemy_display;}
        set{ enemy_display = value;}
    }
    public int Gold_reward1
    {
        get{ return gold_reward1;}
        set{ gold_reward1 = value;}
    }
    public string Card_reward1
    {
        get{ return card_reward1;}
        set{ card_reward1 = value;}
    }
    public int Gold_reward2
    {
        get{ return gold_reward2;}
        set{ gold_reward2 = value;}
    }
    public string Card_reward2
    {
        get{ return card_reward2;}
        set{ card_reward2 = value;}
    }
    public int Gold_reward3
    {
        get{ return gold_reward3;}
        set{ gold_reward3 = value;}
    }
    public string Card_reward3
    {
        get{ return card_reward3;}
        set{ card_reward3 = value;}
    }
}
