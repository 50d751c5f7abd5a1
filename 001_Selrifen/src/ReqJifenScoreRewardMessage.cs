/*
 * Request without fields. Both buffer methods are no-ops that return true, so sending it conveys
 * nothing beyond its fixed id.
 */
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 领取积分赛奖励.id = 121203.
/// </summary>
public class ReqJifenScoreRewardMessage:Message{
	
	public ReqJifenScoreRewardMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		return true;
	}
	
	public override int GetId(){
		return 121203;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// No field text comes before this check, so it is skipped and "[]" is returned.
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
