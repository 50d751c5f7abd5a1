/// <summary>
/// 网络传输协议
/// </summary>
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class Card : Bean
{
	/// <summary>
	/// All five fields are ints sent in declaration order; WriteBuff and ReadBuff must keep that
	/// same order or every later field shifts.
	/// </summary>
	private  int id; 	// 卡牌id   
	private  int guid; 	// 指定id  
	private  int visible; 	// 显示  
	private  int reviseCost; 	// 修改费用  
	/// <summary>
	/// reviseCost and reviseCostForever are separate ints, and this class only carries them without
	/// combining them.
	/// </summary>
	private  int reviseCostForever; 	// 永久增加费用
	
	public Card ()
	{		
	}
	
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, id);
		WriteInt (buf, guid);
		WriteInt (buf, visible);
		WriteInt (buf, reviseCost);
		WriteInt (buf, reviseCostForever);
		return true;
	}
	
	/// <summary>
	/// Reads back in the write order with no bounds or value checks. Every field is overwritten, so
	/// reusing an instance leaves nothing stale.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{		
		id = ReadInt (buf);
		guid = ReadInt (buf);
		visible = ReadInt (buf);
		reviseCost = ReadInt (buf);
		reviseCostForever = ReadInt (buf);
		return true;
	}   
	
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("id:" + id + ",");
		sb.Append("guid:" + guid + ",");
		sb.Append("visible:" + visible + ",");
		sb.Append("reviseCost:" + reviseCost + ",");
		sb.Append("reviseCostForever:" + reviseCostForever + ",");
		// Only the trailing comma from the last field is removed, e.g.
		// [id:1,guid:2,visible:0,reviseCost:0,reviseCostForever:0].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public int Id {
	    get { return this.id; }
        set { this.id = value;}
	}
	
	public int Guid {
	    get { return this.guid; }
        set { this.guid = value;}
	}
	
	public int Visible {
	    get { return this.visible; }
        set { this.visible = value;}
	}
	
	public int ReviseCost {
	    get { return this.reviseCost; }
        set { this.reviseCost = value;}
	}
	
	public int ReviseCostForever {
	    get { return this.reviseCostForever; }
        set { this.reviseCostForever = value;}
	}
	
}
