/*
 * Holds an int id and two strings, dialog_desc then dialog_key, which ReadBuff reads from a
 * ByteBuffer in that order. The strings stay null until ReadBuff runs, and WriteBuff returns true
 * without writing.
 */
using Selrifen.NetWorker;

public class T_npcdialogBean : BeanExcel
{
    private int id;
    private string dialog_desc;
    private string dialog_key;
    public T_npcdialogBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        dialog_desc = ReadString(buf);
        dialog_key = ReadString(buf);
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
    public string Dialog_desc
    {
        get{ return dialog_desc;}
        set{ dialog_desc = value;}
    }
    public string Dialog_key
    {
        get{ return dialog_key;}
        set{ dialog_key = value;}
    }
}
