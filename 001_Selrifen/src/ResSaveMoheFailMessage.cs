/*
 * Message carrying a single int, reason, written and read as one int. GetId returns 128106.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
保存魔核失败
*/
public class ResSaveMoheFailMessage:Message {
	
	/// <summary>
	/// No meaning is assigned to reason values here; zero and negatives pass through unchanged.
	/// </summary>
	private int reason ;
	public ResSaveMoheFailMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteInt( buf,reason);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		reason = ReadInt( buf);
		return true;
	}
	
	public int Reason{
		get { return reason; } 
  		set { reason = value; } 
	}
	
	public override int GetId() {
		return 128106;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// The output is always [reason:N].
		builder.Append("reason:").Append(reason + ",");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
