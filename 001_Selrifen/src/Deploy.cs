/// <summary>
/// 网络传输协议
/// </summary>
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class Deploy : Bean
{
	/// <summary>
	/// The wire layout is these six ints in declaration order; any reorder here must be mirrored in
	/// both WriteBuff and ReadBuff.
	/// </summary>
	private  int cardId; 	// 卡牌Id   
	private  int guid; 	// guid   
	private  int round; 	// 回合数   
	private  int x; 	// x坐标   
	private  int y; 	// y坐标   
	private  int fighter; 	// 战斗力
	
	public Deploy ()
	{		
	}
	
	/// <summary>
	/// No length prefix or tag is written, so the reader relies only on field count and order.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, cardId);
		WriteInt (buf, guid);
		WriteInt (buf, round);
		WriteInt (buf, x);
		WriteInt (buf, y);
		WriteInt (buf, fighter);
		return true;
	}
	
	/// <summary>
	/// Every field is overwritten, so reading again into the same instance leaves no stale values.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{		
		cardId = ReadInt (buf);
		guid = ReadInt (buf);
		round = ReadInt (buf);
		x = ReadInt (buf);
		y = ReadInt (buf);
		fighter = ReadInt (buf);
		return true;
	}   
	
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("cardId:" + cardId + ",");
		sb.Append("guid:" + guid + ",");
		sb.Append("round:" + round + ",");
		sb.Append("x:" + x + ",");
		sb.Append("y:" + y + ",");
		sb.Append("fighter:" + fighter + ",");
		// Removes the comma left by fighter, so cardId 7 with zeros elsewhere gives
		// [cardId:7,guid:0,round:0,x:0,y:0,fighter:0].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public int CardId {
	    get { return this.cardId; }
        set { this.cardId = value;}
	}
	
	public int Guid {
	    get { return this.guid; }
        set { this.guid = value;}
	}
	
	public int Round {
	    get { return this.round; }
        set { this.round = value;}
	}
	
	public int X {
	    get { return this.x; }
        set { this.x = value;}
	}
	
	public int Y {
	    get { return this.y; }
        set { this.y = value;}
	}
	
	public int Fighter {
	    get { return this.fighter; }
        set { this.fighter = value;}
	}
	
}
