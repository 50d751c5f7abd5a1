/*
 * Response with an int gift id, an int result and a list of Reward beans. WriteBuff and ReadBuff
 * walk the same order (giftId, result, short count, then each bean), so reordering fields on one
 * side would misalign every later value. ResGiftRewardHandler passes the decoded message on whole.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 领取礼包的结果.id = 114103.
/// </summary>
public class ResGiftRewardMessage:Message{
	
	private int giftId;
	
	private int result;
	
	private List<Reward> rewards = new List<Reward>();
	
	public ResGiftRewardMessage(){
	}
	
	/// <summary>
	/// The reward count is cast to short, so a list over 32767 entries does not keep its length in
	/// the count.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.INT
		WriteInt(buf, giftId);
		//Write Java Type.INT
		WriteInt(buf, result);
		//Write Java Type.LIST
		WriteShort(buf, (short)rewards.Count);
		for (int i=0, len=rewards.Count; i<len; i++){
			//Write Java Type.BEAN
			WriteBean(buf, rewards[i]);
		}
		return true;
	}
	
	/// <summary>
	/// Rewards are appended to the existing list, and a count of zero or less adds none.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.INT
		giftId = ReadInt(buf);
		//Read Java Type.INT
		result = ReadInt(buf);
		//Read Java Type.LIST
		for (int len = ReadShort(buf);len > 0;len--){
			//Read Java Type.BEAN
			rewards.Add((Reward)ReadBean(buf, "Reward"));
		}
		return true;
	}
	
	public int GiftId{
		set{ giftId = value;}
		get{ return giftId;}
	}
	
	public int  Result{
		set{ result = value;}
		get{ return result;}
	}
	
	public List<Reward>  Rewards{
		set{ rewards = value;}
		get{ return rewards;}
	}
	
	public override int GetId(){
		return 114103;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		sb.Append("giftId:" + giftId + ",");
		sb.Append("result:" + result + ",");
		sb.Append("rewards:{");
		// With giftId 9, result 0 and rewards A and B this builds
		// "[giftId:9,result:0,rewards:{A,B}]". Each of the two trims removes one trailing comma.
		for (int i = 0; i< rewards.Count; i++){
			sb.Append(rewards[i].ToString()).Append(",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("},");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
