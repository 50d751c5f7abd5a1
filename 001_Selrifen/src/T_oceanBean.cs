/*
 * Holds a record of four ints, id, difficulty, sequence and library, which ReadBuff reads from a
 * ByteBuffer with ReadInt in that order. Each int stays 0 until ReadBuff runs. WriteBuff returns
 * true without writing anything.
 */
using Selrifen.NetWorker;

public class T_oceanBean : BeanExcel
{
    private int id;
    private int difficulty;
    private int sequence;
    private int library;
    public T_oceanBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        difficulty = ReadInt(buf);
        sequence = ReadInt(buf);
        library = ReadInt(buf);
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
    public int Difficulty
    {
        get{ return difficulty;}
        set{ difficulty = value;}
    }
    public int Sequence
    {
        get{ return sequence;}
        set{ sequence = value;}
    }
    public int Library
    {
        get{ return library;}
        set{ library = value;}
    }
}
