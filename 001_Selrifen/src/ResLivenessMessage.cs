/*
 * Server message carrying day and week liveness ints plus a list of LivenessRewardInfo beans. The
 * wire layout is dayLiveness, weekLiveness, a short reward count, then each reward bean, and
 * ReadBuff follows the same order. ResLivenessHandler passes the decoded message to the task
 * system.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ResLivenessMessage : Selrifen.NetWorker.Message
{
	private int dayLiveness;
	private int weekLiveness;
	/// <summary>
	/// ReadBuff adds to this list without clearing it, so each read should use a new instance.
	/// </summary>
	private List<LivenessRewardInfo> rewards = new List<LivenessRewardInfo>();
	public ResLivenessMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf,dayLiveness);
		WriteInt (buf,weekLiveness);
		// The count is cast to short, so the list must stay within 32767 entries to round-trip.
		WriteShort (buf,(short)rewards.Count);
		for (int i = 0; i < rewards.Count; i++) {
			WriteBean (buf, rewards[i]);
		}
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		dayLiveness = ReadInt (buf);
		weekLiveness = ReadInt (buf);
		short rewards_length = ReadShort (buf);
         for (int i = 0; i < rewards_length; i++) {
         	rewards.Add((LivenessRewardInfo)ReadBean(buf,"LivenessRewardInfo"));
         }
		return true;
	}
	public int DayLiveness {
		set { dayLiveness = value;}
		get {return dayLiveness;}
	} 
	public int WeekLiveness {
		set { weekLiveness = value;}
		get {return weekLiveness;}
	} 
	public List<LivenessRewardInfo> Rewards {
		set { rewards = value;}
		get {return rewards;}
	} 
	public override int GetId ()
	{
		return 107105;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("dayLiveness:" + dayLiveness + ",");
		sb.Append("weekLiveness:" + weekLiveness + ",");
         sb.Append("rewards:{");
         for (int i = 0; i < rewards.Count; i++) {
			sb.Append(rewards[i].ToString()).Append(",");
		}
			// Strips the last reward's comma; with no rewards the text is rewards:{}.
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
