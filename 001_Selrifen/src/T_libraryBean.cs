/*
 * Holds a nine-value record that ReadBuff reads from a ByteBuffer in a fixed order: four ints, two
 * strings, then three ints. Each value has a property with the same name and a capital first
 * letter. WriteBuff returns true without writing.
 */
using System;
using Selrifen.NetWorker;

public class T_libraryBean : BeanExcel
{
    private int id;
    private int type;
    private int library;
    /// <summary>
    /// probability is stored as an int, so a fractional value cannot be held in it as it stands.
    /// </summary>
    private int probability;
    private string first_random;
    private string subsequent_random;
    private int price_type;
    private int price;
    private int n_price;
    public T_libraryBean()
    {}
    public override bool ReadBuff(ByteBuffer buf)
    {
        id = ReadInt(buf);
        type = ReadInt(buf);
        library = ReadInt(buf);
        probability = ReadInt(buf);
        // first_random and subsequent_random are read as two strings in this order and kept
        // unparsed.
        first_random = ReadString(buf);
        subsequent_random = ReadString(buf);
        price_type = ReadInt(buf);
        price = ReadInt(buf);
        n_price = ReadInt(buf);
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
    public int Type
    {
        get{ return type;}
        set{ type = value;}
    }
    public int Library
    {
        get{ return library;}
        set{ library = value;}
    }
    public int Probability
    {
        get{ return probability;}
        set{ probability = value;}
    }
    public string First_random
    {
        get{ return first_random;}
        set{ first_random = value;}
    }
    public string Subsequent_random
    {
        get{ return subsequent_random;}
        set{ subsequent_random = value;}
    }
    public int Price_type
    {
        get{ return price_type;}
        set{ price_type = value;}
    }
    public int Price
    {
        get{ return price;}
        set{ price = value;}
    }
    public int N_price
    {
        get{ return n_price;}
        set{ n_price = value;}
    }
}
