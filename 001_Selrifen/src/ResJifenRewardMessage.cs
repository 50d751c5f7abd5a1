/*
 * Response with a long score change, int win, int rewardTimes, a list of Reward beans and an int
 * maxGrade. WriteBuff and ReadBuff follow exactly that order, with the list sent as a short count
 * and then its beans. maxGrade comes after the list, so a wrong count would make it read from the
 * wrong bytes. ResJifenRewardHandler passes the decoded message on.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 积分赛结果.id = 121102.
/// </summary>
public class ResJifenRewardMessage:Message{
	
	private long changeScore;
	
	private int win;
	
	private int rewardTimes;
	
	private List<Reward> rewards = new List<Reward>();
	
	private int maxGrade;
	
	public ResJifenRewardMessage(){
	}
	
	/// <summary>
	/// The reward count is narrowed to short, so lists over 32767 entries lose their true count.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.LONG
		WriteLong(buf, changeScore);
		//Write Java Type.INT
		WriteInt(buf, win);
		//Write Java Type.INT
		WriteInt(buf, rewardTimes);
		//Write Java Type.LIST
		WriteShort(buf, (short)rewards.Count);
		for (int i=0, len=rewards.Count; i<len; i++){
			//Write Java Type.BEAN
			WriteBean(buf, rewards[i]);
		}
		//Write Java Type.INT
		WriteInt(buf, maxGrade);
		return true;
	}
	
	/// <summary>
	/// Rewards are appended to the existing list, and a non-positive count skips straight to
	/// maxGrade.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.LONG
		changeScore = ReadLong(buf);
		//Read Java Type.INT
		win = ReadInt(buf);
		//Read Java Type.INT
		rewardTimes = ReadInt(buf);
		//Read Java Type.LIST
		for (int len = ReadShort(buf);len > 0;len--){
			//Read Java Type.BEAN
			rewards.Add((Reward)ReadBean(buf, "Reward"));
		}
		//Read Java Type.INT
		maxGrade = ReadInt(buf);
		return true;
	}
	
	public long ChangeScore{
		set{ changeScore = value;}
		get{ return changeScore;}
	}
	
	public int Win{
		set{ win = value;}
		get{ return win;}
	}
	
	public int RewardTimes{
		set{ rewardTimes = value;}
		get{ return rewardTimes;}
	}
	
	public List<Reward>  Rewards{
		set{ rewards = value;}
		get{ return rewards;}
	}
	
	public int MaxGrade{
		set{ maxGrade = value;}
		get{ return maxGrade;}
	}
	
	public override int GetId(){
		return 121102;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		sb.Append("changeScore:" + changeScore + ",");
		sb.Append("win:" + win + ",");
		sb.Append("rewardTimes:" + rewardTimes + ",");
		// For example, changeScore 10, win 1, rewardTimes 2, no rewards and maxGrade 3 give
		// "[changeScore:10,win:1,rewardTimes:2,rewards:{},maxGrade:3]".
		sb.Append("rewards:{");
		for (int i = 0; i< rewards.Count; i++){
			sb.Append(rewards[i].ToString()).Append(",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("},");
		sb.Append("maxGrade:" + maxGrade + ",");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
