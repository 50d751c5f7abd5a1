/*
 * Holds a record of six strings that ReadBuff reads from a ByteBuffer: key first, then cn, en, fr,
 * de and ru. The first column is the string key rather than an int id. WriteBuff writes nothing
 * and returns true.
 */
using Selrifen.NetWorker;

public class T_emailUIBean : BeanExcel
{
    private string key;
    private string cn;
    private string en;
    private string fr;
    private string de;
    private string ru;
    public T_emailUIBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        key = ReadString(buf);
        // The five columns after key are read in this order. Adding a column means inserting a
        // read at its matching position.
        cn = ReadString(buf);
        en = ReadString(buf);
        fr = ReadString(buf);
        de = ReadString(buf);
        ru = ReadString(buf);
        return true;
    }
    public override bool WriteBuff(ByteBuffer buf)
    {
        return true;
    }
    public string Key
    {
        get{ return key;}
        set{ key = value;}
    }
    public string Cn
    {
        get{ return cn;}
        set{ cn = value;}
    }
    public string En
    {
        get{ return en;}
        set{ en = value;}
    }
    public string Fr
    {
        get{ return fr;}
        set{ fr = value;}
    }
    public string De
    {
        get{ return de;}
        set{ de = value;}
    }
    public string Ru
    {
        get{ return ru;}
        set{ ru = value;}
    }
}
