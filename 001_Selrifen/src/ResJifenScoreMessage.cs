/*
 * Response that carries a long score followed by four ints: maxGrade, rewardTimes,
 * continuousWinTimes and seasonTime. WriteBuff and ReadBuff use that same fixed order with no
 * counts or optional parts, so adding or moving a field changes the layout on both sides.
 * ResJifenScoreHandler hands the decoded message to the PvP system.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 返回积分.id = 121101.
/// </summary>
public class ResJifenScoreMessage:Message{
	
	/// <summary>
	/// score is a long while the other fields are ints, so it alone uses the long write and read
	/// helpers.
	/// </summary>
	private long score;
	
	private int maxGrade;
	
	private int rewardTimes;
	
	private int continuousWinTimes;
	
	private int seasonTime;
	
	public ResJifenScoreMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.LONG
		WriteLong(buf, score);
		//Write Java Type.INT
		WriteInt(buf, maxGrade);
		//Write Java Type.INT
		WriteInt(buf, rewardTimes);
		//Write Java Type.INT
		WriteInt(buf, continuousWinTimes);
		//Write Java Type.INT
		WriteInt(buf, seasonTime);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.LONG
		score = ReadLong(buf);
		//Read Java Type.INT
		maxGrade = ReadInt(buf);
		//Read Java Type.INT
		rewardTimes = ReadInt(buf);
		//Read Java Type.INT
		continuousWinTimes = ReadInt(buf);
		//Read Java Type.INT
		seasonTime = ReadInt(buf);
		return true;
	}
	
	public long Score{
		set{ score = value;}
		get{ return score;}
	}
	
	public int MaxGrade{
		set{ maxGrade = value;}
		get{ return maxGrade;}
	}
	
	public int RewardTimes{
		set{ rewardTimes = value;}
		get{ return rewardTimes;}
	}
	
	public int ContinuousWinTimes{
		set{ continuousWinTimes = value;}
		get{ return continuousWinTimes;}
	}
	
	public int SeasonTime{
		set{ seasonTime = value;}
		get{ return seasonTime;}
	}
	
	public override int GetId(){
		return 121101;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// Every field is always appended, so score 1200, maxGrade 4 and zeros elsewhere give
		// "[score:1200,maxGrade:4,rewardTimes:0,continuousWinTimes:0,seasonTime:0]".
		sb.Append("score:" + score + ",");
		sb.Append("maxGrade:" + maxGrade + ",");
		sb.Append("rewardTimes:" + rewardTimes + ",");
		sb.Append("continuousWinTimes:" + continuousWinTimes + ",");
		sb.Append("seasonTime:" + seasonTime + ",");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
