/*
 * Holds one barrier record as a Bean and converts it to and from a ByteBuffer. WriteBuff and
 * ReadBuff must visit barrierId, success, challengeTimes and barrierType in the same order,
 * because the stream carries no field names. ToString builds a bracketed debug string of the same
 * fields.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
关卡
*/
public class BarrierInfo:Bean {
	
	private string barrierId ;
	private int success ;
	private int challengeTimes ;
	private int barrierType ;
	public BarrierInfo():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		// Field order here is the wire layout: one string, then three ints. Any change must be
		// mirrored in ReadBuff.
		WriteString( buf,barrierId);
		WriteInt( buf,success);
		WriteInt( buf,challengeTimes);
		WriteInt( buf,barrierType);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		barrierId = ReadString( buf);
		success = ReadInt( buf);
		challengeTimes = ReadInt( buf);
		barrierType = ReadInt( buf);
		return true;
	}

	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// A null barrierId is left out of the text rather than printed.
		if (barrierId != null) {
			builder.Append("barrierId:").Append(barrierId + ",");
		}
		builder.Append("success:").Append(success + ",");
		builder.Append("challengeTimes:").Append(challengeTimes + ",");
		builder.Append("barrierType:").Append(barrierType + ",");
		// Every field appends a trailing comma, and this strips the last one, so the output reads
		// like [barrierId:b1,success:1,challengeTimes:3,barrierType:0].
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
	
	public string BarrierId{
		get { return barrierId; } 
  		set { barrierId = value; } 
	}
	
	public int Success{
		get { return success; } 
  		set { success = value; } 
	}
	
	public int ChallengeTimes{
		get { return challengeTimes; } 
  		set { challengeTimes = value; } 
	}
	
	public int BarrierType{
		get { return barrierType; } 
  		set { barrierType = value; } 
	}
}
