/*
 * Holds a thirteen-value record that ReadBuff reads from a ByteBuffer in a fixed order: six
 * strings starting with a string id, then four ints, then a string, an int and a final string. The
 * properties hand out each value. Before ReadBuff the strings are null and the ints 0. WriteBuff
 * returns true without writing.
 */
using Selrifen.NetWorker;

public class T_guideStageBean : BeanExcel
{
    private string id;
    /// <summary>
    /// The three initial_hand fields, our_card and sequence_enemy are held as raw strings. No
    /// parsing happens in this class.
    /// </summary>
    private string initial_hand;
    private string initial_hand_enemy;
    private string initial_hand_our;
    private string our_card;
    private string sequence_enemy;
    private int initial_power;
    private int initial_life_our;
    private int initial_life_enemy;
    private int nochage;
    private string enemy_name;
    private int enemy_head;
    private string pause_unit;
    public T_guideStageBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadString(buf);
        initial_hand = ReadString(buf);
        initial_hand_enemy = ReadString(buf);
        initial_hand_our = ReadString(buf);
        our_card = ReadString(buf);
        sequence_enemy = ReadString(buf);
        // The four int columns start here. initial_life_our is read before initial_life_enemy, so
        // swapping those columns in the data swaps the two values.
        initial_power = ReadInt(buf);
        initial_life_our = ReadInt(buf);
        initial_life_enemy = ReadInt(buf);
        nochage = ReadInt(buf);
        enemy_name = ReadString(buf);
        // enemy_head is an int between two strings. Its read must stay ReadInt for enemy_name and
        // pause_unit to line up.
        enemy_head = ReadInt(buf);
        pause_unit = ReadString(buf);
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
    public string Initial_hand
    {
        get{ return initial_hand;}
        set{ initial_hand = value;}
    }
    public string Initial_hand_enemy
    {
        get{ return initial_hand_enemy;}
        set{ initial_hand_enemy = value;}
    }
    public string Initial_hand_our
    {
        get{ return initial_hand_our;}
        set{ initial_hand_our = value;}
    }
    public string Our_card
    {
        get{ return our_card;}
        set{ our_card = value;}
    }
    public string Sequence_enemy
    {
        get{ return sequence_enemy;}
        set{ sequence_enemy = value;}
    }
    public int Initial_power
    {
        get{ return initial_power;}
        set{ initial_power = value;}
    }
    public int Initial_life_our
    {
        get{ return initial_life_our;}
        set{ initial_life_our = value;}
    }
    public int Initial_life_enemy
    {
        get{ return initial_life_enemy;}
        set{ initial_life_enemy = value;}
    }
    public int Nochage
    {
        get{ return nochage;}
        set{ nochage = value;}
    }
    public string Enemy_name
    {
        get{ return enemy_name;}
        set{ enemy_name = value;}
    }
    public int Enemy_head
    {
        get{ return enemy_head;}
        set{ enemy_head = value;}
    }
    public string Pause_unit
    {
        get{ return pause_unit;}
        set{ pause_unit = value;}
    }
}
