/*
 * Server reply with a TaskInfo bean, an int result and a list of Reward beans, sent in that order
 * with a short count before the rewards. ResTaskRewardHandler passes it to the task system.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ResTaskRewardMessage : Selrifen.NetWorker.Message
{
	private TaskInfo task;
	private int result;
	private List<Reward> rewards = new List<Reward>();
	public ResTaskRewardMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		// The task bean is written first, and ReadBuff reads it back with the TaskInfo type name
		// before result.
		WriteBean (buf,task);
		WriteInt (buf,result);
		// The count is a short, so more than 32767 rewards would not round-trip.
		WriteShort (buf,(short)rewards.Count);
		for (int i = 0; i < rewards.Count; i++) {
			WriteBean (buf, rewards[i]);
		}
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		task = (TaskInfo)ReadBean (buf, "TaskInfo");
		result = ReadInt (buf);
		short rewards_length = ReadShort (buf);
         for (int i = 0; i < rewards_length; i++) {
         	rewards.Add((Reward)ReadBean(buf,"Reward"));
         }
		return true;
	}
	public TaskInfo Task {
		set { task = value;}
		get {return task;}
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
		return 107103;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		// A null task drops the task key, so the output starts at result.
		if(task != null){
			sb.Append("task:" + task.ToString() + ",");
		}
		sb.Append("result:" + result + ",");
         sb.Append("rewards:{");
         for (int i = 0; i < rewards.Count; i++) {
			sb.Append(rewards[i].ToString()).Append(",");
		}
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
