/*
 * Request with no fields: WriteBuff and ReadBuff move no bytes and return true, so the request is
 * told apart only by GetId.
 */
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 获取礼包列表.id = 114202.
/// </summary>
public class ReqGiftsMessage:Message{
	
	public ReqGiftsMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		return true;
	}
	
	public override int GetId(){
		return 114202;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// No field text is appended, so the last character is '[' and this always returns "[]".
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
