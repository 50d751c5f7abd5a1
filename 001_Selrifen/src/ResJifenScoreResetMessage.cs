/*
 * Reset notice carrying two longs followed by two ints, written and read in the order score,
 * historyScore, rewardTimes, maxGrade.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 积分赛重置通知
/// </summary>
public class ResJifenScoreResetMessage : Message {

    private long score;//积分	
    private long historyScore;//历史最高分
    private int rewardTimes;//本赛季领奖次数
    private int maxGrade;//本赛季最佳排名


    public ResJifenScoreResetMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteLong (buf, score);
		WriteLong (buf, historyScore);
		WriteInt (buf, rewardTimes);
		WriteInt (buf, maxGrade);
		return true;
	}

	/// <summary>
	/// Each read must use the same method as the matching write, since the buffer is consumed
	/// strictly in sequence.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{
		score = ReadLong (buf);
		historyScore = ReadLong (buf);
		rewardTimes = ReadInt (buf);
		maxGrade = ReadInt (buf);
		return true;
	}
	
	public long Score {
		get{ return score; }
		set{ score = value; }
	}
	
	public long HistoryScore {
		get{ return historyScore; }
		set{ historyScore = value; }
	}
	
	public int RewardTimes {
		get{ return rewardTimes; }
		set{ rewardTimes = value; }
	}
	
	public int MaxGrade {
		get{ return maxGrade; }
		set{ maxGrade = value; }
	}
	
	public override int GetId()
	{
		return 121103;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		// All four are value types, so every field is printed; score 120, historyScore 300,
		// rewardTimes 2 and maxGrade 5 give
		// "[score:120,historyScore:300,rewardTimes:2,maxGrade:5]".
		buf.Append("score:" + score + ",");
		buf.Append("historyScore:" + historyScore + ",");
		buf.Append("rewardTimes:" + rewardTimes + ",");
		buf.Append("maxGrade:" + maxGrade + ",");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
