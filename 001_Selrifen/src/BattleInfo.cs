/*
 * Holds a battle id, an enter value and a list of BarrierInfo beans. These are written as two
 * ints, then a short count, then each barrier through WriteBean. ReadBuff mirrors that layout and
 * rebuilds each entry from the type name "BarrierInfo".
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
战役
*/
public class BattleInfo:Bean {
	
	private int battleId ;
	private int enter ;
	/// <summary>
	/// Starts empty so that WriteBuff and ToString can read Count directly. Barriers must not be
	/// set to null, because those Count reads would then throw.
	/// </summary>
	private List<BarrierInfo> barriers = new List<BarrierInfo>();
	public BattleInfo():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteInt( buf,battleId);
		WriteInt( buf,enter);
		// The count is cast to short in an unchecked context, so 40000 entries would be written as
		// -25536 and read back as zero entries.
		WriteShort( buf, (short)barriers.Count );
		for( int i = 0 ; i < barriers.Count ;i++ ) {
			WriteBean( buf, barriers[i]);
		}
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		battleId = ReadInt( buf);
		enter = ReadInt( buf);
		int size0 = (int)ReadShort( buf);
		for( int i = 0; i < size0 ;i++ ){
			// Entries are appended to whatever the list already holds, so the result is exactly
			// the decoded barriers only when ReadBuff runs on a fresh instance.
			barriers.Add((BarrierInfo)ReadBean( buf,"BarrierInfo"));
		}
		return true;
	}

	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		builder.Append("battleId:").Append(battleId + ",");
		builder.Append("enter:").Append(enter + ",");
		builder.Append("barriers:{");
		for( int i = 0 ; i < barriers.Count ;i++ ) {
			builder.Append(barriers[i].ToString()).Append(",");
		}
		// Drops the comma after the last barrier. With no barriers the last character is '{',
		// nothing is removed, and the text shows barriers:{}.
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
		builder.Append("},");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
	
	public int BattleId{
		get { return battleId; } 
  		set { battleId = value; } 
	}
	
	public int Enter{
		get { return enter; } 
  		set { enter = value; } 
	}
	
	public List<BarrierInfo> Barriers{
		get { return barriers; } 
  		set { barriers = value; } 
	}
}
