/*
 * Holds a nine-value record that ReadBuff reads from a ByteBuffer in a fixed order, four ints and
 * five strings, with one property per value. Until ReadBuff runs, the ints are 0 and the strings
 * null. WriteBuff returns true without writing.
 */
using System;
using Selrifen.NetWorker;

public class T_guideBean : BeanExcel
{
    private int id;
    private string info;
    private int guide_type;
    private string guide_para;
    private string start_condition;
    private int procedure_group;
    private int procedure_group_id;
    /// <summary>
    /// type is a string in this bean, unlike guide_type above it, which is an int.
    /// </summary>
    private string type;
    private string parameter1;
    public T_guideBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        info = ReadString(buf);
        guide_type = ReadInt(buf);
        guide_para = ReadString(buf);
        start_condition = ReadString(buf);
        // procedure_group and procedure_group_id are read back to back as two ints. Their order in
        // the buffer decides which value lands in which field.
        procedure_group = ReadInt(buf);
        procedure_group_id = ReadInt(buf);
        type = ReadString(buf);
        parameter1 = ReadString(buf);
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
    public string Info
    {
        get{ return info;}
        set{ info = value;}
    }
    public int Guide_type
    {
        get{ return guide_type;}
        set{ guide_type = value;}
    }
    public string Guide_para
    {
        get{ return guide_para;}
        set{ guide_para = value;}
    }
    public string Start_condition
    {
        get{ return start_condition;}
        set{ start_condition = value;}
    }
    public int Procedure_group
    {
        get{ return procedure_group;}
        set{ procedure_group = value;}
    }
    public int Procedure_group_id
    {
        get{ return procedure_group_id;}
        set{ procedure_group_id = value;}
    }
    public string Type
    {
        get{ return type;}
        set{ type = value;}
    }
    public string Parameter1
    {
        get{ return parameter1;}
        set{ parameter1 = value;}
    }
}
