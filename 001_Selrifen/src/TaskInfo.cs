/// <summary>
/// 网络传输协议
/// </summary>
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class TaskInfo : Bean
{
	/// <summary>
	/// Three ints sent in this order. ResTaskChangeMessage, ResTaskInfoMessage and
	/// ResTaskRewardMessage nest this bean.
	/// </summary>
	private  int taskId; 	// 任务Id   
	private  int rate; 	// 进度   
	private  int reward; 	// 是否已领取奖励
	
	public TaskInfo ()
	{		
	}
	
	/// <summary>
	/// No prefix or type tag is written here; the outer message decides, through ReadBean's type
	/// name, that these bytes are a TaskInfo.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, taskId);
		WriteInt (buf, rate);
		WriteInt (buf, reward);
		return true;
	}
	
	/// <summary>
	/// Overwrites all three fields, so reusing an instance across reads leaves nothing stale.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{		
		taskId = ReadInt (buf);
		rate = ReadInt (buf);
		reward = ReadInt (buf);
		return true;
	}   
	
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("taskId:" + taskId + ",");
		sb.Append("rate:" + rate + ",");
		sb.Append("reward:" + reward + ",");
		// taskId 5, rate 3 and reward 0 print as [taskId:5,rate:3,reward:0].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public int TaskId {
	    get { return this.taskId; }
        set { this.taskId = value;}
	}
	
	public int Rate {
	    get { return this.rate; }
        set { this.rate = value;}
	}
	
	public int Reward {
	    get { return this.reward; }
        set { this.reward = value;}
	}
	
}
