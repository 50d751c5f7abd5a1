/*
 * Message carrying two ints, openType and reason, written and read in that order. GetId returns
 * 128104.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
打开摸核失败
*/
public class ResOpenMoheFailMessage:Message {
	
	/// <summary>
	/// Both values are passed through untouched; this class gives no meaning to particular numbers,
	/// and zero or negatives are sent as they are.
	/// </summary>
	private int openType ;
	private int reason ;
	public ResOpenMoheFailMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteInt( buf,openType);
		WriteInt( buf,reason);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		openType = ReadInt( buf);
		reason = ReadInt( buf);
		return true;
	}
	
	public int OpenType{
		get { return openType; } 
  		set { openType = value; } 
	}
	
	public int Reason{
		get { return reason; } 
  		set { reason = value; } 
	}
	
	public override int GetId() {
		return 128104;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// Both fields always print, for example [openType:1,reason:2].
		builder.Append("openType:").Append(openType + ",");
		builder.Append("reason:").Append(reason + ",");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
