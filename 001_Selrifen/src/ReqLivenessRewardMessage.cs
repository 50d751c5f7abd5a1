/*
 * Request carrying a single int rewardId. WriteBuff writes it, ReadBuff reads it back, and GetId
 * gives the fixed message id.
 */
using System;
using Selrifen.NetWorker;

public class ReqLivenessRewardMessage : Selrifen.NetWorker.Message
{
	private int rewardId;
	public ReqLivenessRewardMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf,rewardId);
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		rewardId = ReadInt (buf);
		return true;
	}
	public int RewardId {
		set { rewardId = value;}
		get {return rewardId;}
	} 
	public override int GetId ()
	{
		return 107203;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("rewardId:" + rewardId + ",");
		// Trims the comma after rewardId, so rewardId 3 prints as [rewardId:3].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
