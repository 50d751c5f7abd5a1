/// <summary>
/// 网络传输协议
/// </summary>
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class BaseFighter : Bean
{
	/// <summary>
	/// hp, x, y and id go on the wire as four ints in this exact order, ahead of the two lists.
	/// </summary>
	private  int hp; 	// 血量   
	private  int x; 	// x坐标   
	private  int y; 	// y坐标   
	private  int id; 	// id  
   /// <summary>
   /// Each entry is serialized as a nested HashMapBean. ReadBuff adds to this list rather than
   /// replacing it, so an instance is meant to be read into once.
   /// </summary>
   private List<HashMapBean> buffs = new List<HashMapBean>(); 	// buff
   private List<int> tes = new List<int>(); 	// 类型
	
	public BaseFighter ()
	{		
	}
	
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, hp);
		WriteInt (buf, x);
		WriteInt (buf, y);
		WriteInt (buf, id);
		// Counts are cast to short, so each list must hold at most 32767 entries for ReadBuff to
		// get back the same length and stay aligned.
		WriteShort (buf, (short)buffs.Count);
		for (int i = 0; i < buffs.Count; i++) {
			WriteBean (buf, buffs[i]);
		}
		WriteShort (buf, (short)tes.Count);
		for (int i = 0; i < tes.Count; i++) {
			WriteInt (buf, tes[i]);
		}
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{		
		hp = ReadInt (buf);
		x = ReadInt (buf);
		y = ReadInt (buf);
		id = ReadInt (buf);
		short buffs_length = ReadShort (buf);
		for (int i = 0; i < buffs_length; i++) {
			// The type name string tells ReadBean which Bean to build, and the result is cast to
			// HashMapBean.
			buffs.Add((HashMapBean)ReadBean (buf, "HashMapBean"));
		}
		short tes_length = ReadShort (buf);
		for (int i = 0; i < tes_length; i++) {
			tes.Add(ReadInt (buf));
		}
		return true;
	}   
	
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("hp:" + hp + ",");
		sb.Append("x:" + x + ",");
		sb.Append("y:" + y + ",");
		sb.Append("id:" + id + ",");
		sb.Append("buffs:{");
		for (int i = 0; i < buffs.Count; i++) {
			sb.Append(buffs[i].ToString()).Append(",");
		}
			// Strips the comma after the last item, so tes [3,5] prints as tes:{3,5}; an empty
			// list leaves the brace and prints {}.
			if (sb[sb.Length-1] == ','){
				sb.Remove(sb.Length-1, 1);
			}
		sb.Append("},");
		sb.Append("tes:{");
		for (int i = 0; i < tes.Count; i++) {
			sb.Append(tes[i]).Append(",");
		}
			if (sb[sb.Length-1] == ','){
				sb.Remove(sb.Length-1, 1);
			}
		sb.Append("},");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public int Hp {
	    get { return this.hp; }
        set { this.hp = value;}
	}
	
	public int X {
	    get { return this.x; }
        set { this.x = value;}
	}
	
	public int Y {
	    get { return this.y; }
        set { this.y = value;}
	}
	
	public int Id {
	    get { return this.id; }
        set { this.id = value;}
	}
	
	public List<HashMapBean> Buffs {
	    get { return this.buffs; }
        set {this.buffs = value;}
	}
	
	public List<int> Tes {
	    get { return this.tes; }
        set {this.tes = value;}
	}
	
}
