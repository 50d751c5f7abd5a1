/*
 * Row types for binary config tables: each BeanExcel subclass fills private fields in ReadBuff
 * from a ByteBuffer and exposes them through get/set properties. WriteBuff writes nothing and
 * returns true, so data only moves by reading.
 */
using UnityEngine;
using Selrifen.NetWorker;


/*
   服务器端读取配置表用到的类，自动生成,请勿修改 

   如果要修改字段的访问类型，请修改BeanGenerator的字段访问类型生成规则，然后重新生成
 */  
public class T_activeBean : BeanExcel
{
	private int id; 
	private int modelID; 
	private int num; 
	private string reward; 
	public T_activeBean()
	{
	}
	/// <summary>
	/// Fields are read in a fixed order, three ints then one string, each read advancing buf; the
	/// order must match the table's byte layout, because one misplaced read shifts every later
	/// field.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
    { 
		id = ReadInt(buf); 
		modelID = ReadInt(buf); 
		num = ReadInt(buf); 
		reward = ReadString (buf); 
		return true;
	}
	/// <summary>
	/// Leaves buf untouched and still returns true.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf)
    { 
		return true;
	}
	/// <summary>
	/// The properties have setters, so code can overwrite loaded values.
	/// </summary>
	public int Id
    {
		set{ id = value;}
		get{ return id;}
	}
	public int ModelID
    {
		set{ modelID = value;}
		get{ return modelID;}
	}
	public int Num
    {
		set{ num = value;}
		get{ return num;}
	}
	public string Reward
    {
		set{ reward = value;}
		get{ return reward;}
	}
}
public class T_arenaRankBean : BeanExcel
{
	private int id; 
	private string rank; 
	private string icon; 
	private int exp; 
	private int deduct; 
	private string reward; 
	private int max_exp; 
	private int ranktype; 
	private int star; 
	private int star_max; 
	private int expcharge; 
	private int protect; 
	private string mailTitle; 
	private string mailContent; 
	private string mailPeople; 
	public T_arenaRankBean()
	{
	}
	/// <summary>
	/// Same rule for fifteen columns: ints through ReadInt and strings through ReadString in
	/// declaration order, and a new column's read must sit where the data holds it.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
    { 
		id = ReadInt(buf); 
		rank = ReadString (buf); 
		icon = ReadString (buf); 
		exp = ReadInt(buf); 
		deduct = ReadInt(buf); 
		reward = ReadString (buf); 
		max_exp = ReadInt(buf); 
		ranktype = ReadInt(buf); 
		star = ReadInt(buf); 
		star_max = ReadInt(buf); 
		expcharge = ReadInt(buf); 
		protect = ReadInt(buf); 
		mailTitle = ReadString (buf); 
		mailContent = ReadString (buf); 
		mailPeople = ReadString (buf); 
		return true;
	}
	/// <summary>
	/// Returns true without writing, like T_activeBean.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf)
    { 
		return true;
	}
	public int Id
    {
		set{ id = value;}
		get{ return id;}
	}
	public string Rank
    {
		set{ rank = value;}
		get{ return rank;}
	}
	public string Icon
    {
		set{ icon = value;}
		get{ return icon;}
	}
	public int Exp
    {
		set{ exp = value;}
		get{ return exp;}
	}
	public int Deduct
    {
		set{ deduct = value;}
		get{ return deduct;}
	}
	public string Reward
    {
		set{ reward = value;}
		get{ return reward;}
	}
	public int Max_exp
    {
		set{ max_exp = value;}
		get{ return max_exp;}
	}
	public int Ranktype
    {
		set{ ranktype = value;}
		get{ return ranktype;}
	}
	public int Star
    {
		set{ star = value;}
		get{ return star;}
	}
	public int Star_max
    {
		set{ star_max = value;}
		get{ return star_max;}
	}
	public int Expcharge
    {
		set{ expcharge = value;}
		get{ return expcharge;}
	}
	public int Protect
    {
		set{ protect = value;}
		get{ return protect;}
	}
	public string MailTitle
    {
		set{ mailTitle = value;}
		get{ return mailTitle;}
	}
	public string MailContent
    {
		set{ mailContent = value;}
		get{ return mailContent;}
	}
	public string MailPeople
    {
		set{ mailPeople = value;}
		get{ return mailPeople;}
	}
}
