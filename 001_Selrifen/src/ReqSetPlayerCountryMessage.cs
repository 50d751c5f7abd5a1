/*
 * Request message carrying one int, country. WriteBuff and ReadBuff handle it as a single int
 * slot, and GetId returns 102201.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
设置玩家国家
*/
public class ReqSetPlayerCountryMessage:Message {
	
	/// <summary>
	/// No range check is made on country here. Any int, including 0 or a negative value, is sent as
	/// is.
	/// </summary>
	private int country ;
	public ReqSetPlayerCountryMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteInt( buf,country);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		country = ReadInt( buf);
		return true;
	}
	
	public int Country{
		get { return country; } 
  		set { country = value; } 
	}
	
	public override int GetId() {
		return 102201;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// Always prints [country:N], because an int field cannot be null.
		builder.Append("country:").Append(country + ",");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
