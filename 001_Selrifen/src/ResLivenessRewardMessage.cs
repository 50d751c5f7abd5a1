/*
 * Server reply with rewardId, an int result and a list of Reward beans. These are laid out as two
 * ints, a short count and then the beans, in that order. ResLivenessRewardHandler acts on result
 * and rewards.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ResLivenessRewardMessage : Selrifen.NetWorker.Message
{
	private int rewardId;
	private int result;
	/// <summary>
	/// ReadBuff appends here; a zero or negative count read from the buffer skips the loop and
	/// leaves the list as it was.
	/// </summary>
	private List<Reward> rewards = new List<Reward>();
	public ResLivenessRewardMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf,rewardId);
		WriteInt (buf,result);
		// The count is cast to short, so lists longer than 32767 entries won't round-trip.
		WriteShort (buf,(short)rewards.Count);
		for (int i = 0; i < rewards.Count; i++) {
			WriteBean (buf, rewards[i]);
		}
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		rewardId = ReadInt (buf);
		result = ReadInt (buf);
		short rewards_length = ReadShort (buf);
         for (int i = 0; i < rewards_length; i++) {
         	rewards.Add((Reward)ReadBean(buf,"Reward"));
         }
		return true;
	}
	public int RewardId {
		set { rewardId = value;}
		get {return rewardId;}
	} 
	public int Result {
		set { result = value;}
		get {return result;}
	} 
	public List<Reward> Rewards {
		set { rewards = value;}
		get {return rewards;}
	} 
	public override int GetId ()
	{
		return 107106;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("rewardId:" + rewardId + ",");
		sb.Append("result:" + result + ",");
         sb.Append("rewards:{");
         for (int i = 0; i < rewards.Count; i++) {
			sb.Append(rewards[i].ToString()).Append(",");
		}
			// With two rewards the text ends in rewards:{r1,r2}; with none, rewards:{}.
			if (sb[sb.Length-1] == ','){
				sb.Remove(sb.Length-1, 1);
			}
		sb.Append("},");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
