/*
 * Server reply carrying result, siginTimes and signinRound ints and a list of Reward beans. The
 * wire order is those three ints, a short reward count, then each bean, and ReadBuff decodes in
 * that same order. ResSigninRewardHandler hands the decoded message to the sign system.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ResSigninRewardMessage : Selrifen.NetWorker.Message
{
	private int result;
	private int siginTimes;
	private int signinRound;
	/// <summary>
	/// ReadBuff appends to this list, so decoding twice into one instance would double its entries.
	/// </summary>
	private List<Reward> rewards = new List<Reward>();
	public ResSigninRewardMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf,result);
		WriteInt (buf,siginTimes);
		WriteInt (buf,signinRound);
		// The short cast caps the count that survives the round trip at 32767.
		WriteShort (buf,(short)rewards.Count);
		for (int i = 0; i < rewards.Count; i++) {
			WriteBean (buf, rewards[i]);
		}
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		result = ReadInt (buf);
		siginTimes = ReadInt (buf);
		signinRound = ReadInt (buf);
		short rewards_length = ReadShort (buf);
         for (int i = 0; i < rewards_length; i++) {
         	rewards.Add((Reward)ReadBean(buf,"Reward"));
         }
		return true;
	}
	public int Result {
		set { result = value;}
		get {return result;}
	} 
	public int SiginTimes {
		set { siginTimes = value;}
		get {return siginTimes;}
	} 
	public int SigninRound {
		set { signinRound = value;}
		get {return signinRound;}
	} 
	public List<Reward> Rewards {
		set { rewards = value;}
		get {return rewards;}
	} 
	public override int GetId ()
	{
		return 109102;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("result:" + result + ",");
		sb.Append("siginTimes:" + siginTimes + ",");
		sb.Append("signinRound:" + signinRound + ",");
         sb.Append("rewards:{");
         for (int i = 0; i < rewards.Count; i++) {
			sb.Append(rewards[i].ToString()).Append(",");
		}
			// Cuts the last reward's comma; three rewards give rewards:{a,b,c}.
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
