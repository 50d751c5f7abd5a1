/*
 * Request message carrying one string, email. WriteBuff writes it with WriteString, ReadBuff
 * restores it with ReadString, and GetId returns 102202.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
设置绑定邮箱
*/
public class ReqSetPlayerEmailMessage:Message {
	
	private string email ;
	public ReqSetPlayerEmailMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		// No format or null check happens here; whatever email holds is passed straight to
		// WriteString.
		WriteString( buf,email);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		email = ReadString( buf);
		return true;
	}
	
	public string Email{
		get { return email; } 
  		set { email = value; } 
	}
	
	public override int GetId() {
		return 102202;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// A null email yields "[]", because nothing is appended and the comma trim finds '['.
		if (email != null) {
			builder.Append("email:").Append(email + ",");
		}
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
