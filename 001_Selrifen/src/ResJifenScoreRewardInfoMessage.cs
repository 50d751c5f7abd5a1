/*
 * Reward-info reply with one long, historyScore, followed by one int, rewardTimes; WriteBuff and
 * ReadBuff handle them in that order under id 121104.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 积分赛领取信息
/// </summary>
public class ResJifenScoreRewardInfoMessage : Message {

    private long historyScore;	//历史最高积分	
    private int rewardTimes;	//领取次数


    public ResJifenScoreRewardInfoMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteLong (buf, historyScore);
		WriteInt (buf, rewardTimes);
		return true;
	}

	/// <summary>
	/// The long is read before the int, matching WriteBuff; swapping them would misread both
	/// values.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{
		historyScore = ReadLong (buf);
		rewardTimes = ReadInt (buf);
		return true;
	}
	
	public long HistoryScore {
		get{ return historyScore; }
		set{ historyScore = value; }
	}
	
	public int RewardTimes {
		get{ return rewardTimes; }
		set{ rewardTimes = value; }
	}
	
	public override int GetId()
	{
		return 121104;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		// Both fields are always shown, so 500 and 1 give "[historyScore:500,rewardTimes:1]".
		buf.Append("historyScore:" + historyScore + ",");
		buf.Append("rewardTimes:" + rewardTimes + ",");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
