/*
 * Request with no payload: serialising and deserialising do nothing and succeed, so only the
 * constant from GetId sets it apart.
 */
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 获取自己的积分.id = 121201.
/// </summary>
public class ReqJifenScoreMessage:Message{
	
	public ReqJifenScoreMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		return true;
	}
	
	public override int GetId(){
		return 121201;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// Only "[" was appended, so this check never matches and the output is "[]".
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
