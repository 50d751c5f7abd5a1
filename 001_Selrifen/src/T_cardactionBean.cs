/*
 * Holds an eleven-value record that ReadBuff fills from a ByteBuffer in a fixed order, switching
 * between ReadInt and ReadString as the columns require: five ints and six strings. After ReadBuff
 * the properties hand each value to callers; before it the ints are 0 and the strings null.
 * WriteBuff returns true and writes nothing.
 */
using Selrifen.NetWorker;

public class T_cardactionBean : BeanExcel
{
    private int id;
    private string spine_id;
    private string sfx_name;
    /// <summary>
    /// scaling, scaling_interface and play_speed are held as int, so a value such as 1.5 cannot be
    /// stored in them as it stands.
    /// </summary>
    private int scaling;
    private int scaling_interface;
    private string attack_sound;
    private string skill_vfx;
    private int skill_vfx_type;
    private string skill_sound;
    private int play_speed;
    private string offsetpoint;
    public T_cardactionBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        spine_id = ReadString(buf);
        sfx_name = ReadString(buf);
        scaling = ReadInt(buf);
        scaling_interface = ReadInt(buf);
        // attack_sound, skill_vfx and skill_sound are strings, but skill_vfx_type between them is
        // an int. Each read has to match its column's type for the reads after it to line up.
        attack_sound = ReadString(buf);
        skill_vfx = ReadString(buf);
        skill_vfx_type = ReadInt(buf);
        skill_sound = ReadString(buf);
        play_speed = ReadInt(buf);
        // offsetpoint is the last column and is kept as the raw string, with no parsing in this
        // class.
        offsetpoint = ReadString(buf);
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
    public string Spine_id
    {
        get{ return spine_id;}
        set{ spine_id = value;}
    }
    public string Sfx_name
    {
        get{ return sfx_name;}
        set{ sfx_name = value;}
    }
    public int Scaling
    {
        get{ return scaling;}
        set{ scaling = value;}
    }
    public int Scaling_interface
    {
        get{ return scaling_interface;}
        set{ scaling_interface = value;}
    }
    public string Attack_sound
    {
        get{ return attack_sound;}
        set{ attack_sound = value;}
    }
    public string Skill_vfx
    {
        get{ return skill_vfx;}
        set{ skill_vfx = value;}
    }
    public int Skill_vfx_type
    {
        get{ return skill_vfx_type;}
        set{ skill_vfx_type = value;}
    }
    public string Skill_sound
    {
        get{ return skill_sound;}
        set{ skill_sound = value;}
    }
    public int Play_speed
    {
        get{ return play_speed;}
        set{ play_speed = value;}
    }
    public string Offsetpoint
    {
        get{ return offsetpoint;}
        set{ offsetpoint = value;}
    }
}
