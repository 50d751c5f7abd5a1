/*
 * Request message with no payload: WriteBuff and ReadBuff touch no bytes and return true, so only
 * the id 102203 returned by GetId distinguishes it.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
请求进入主界面
*/
public class ReqLoadMainFinishMessage:Message {
	
	public ReqLoadMainFinishMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		return true;
	}
	
	public override int GetId() {
		return 102203;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// The builder holds only "[" at this point, so nothing is removed and the result is always
		// "[]".
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
