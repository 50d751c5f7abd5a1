/*
 * Reward-claim reply: an int result, then a list of Reward beans sent as a short count followed by
 * each bean in order.
 */
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;


/// <summary>
/// 积分赛领取奖励
/// </summary>
public class ResJifenScoreRewardMessage : Message {

    private int result;//结果ID
    private List<Reward> rewards = new List<Reward>();//奖励信息


    public ResJifenScoreRewardMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, result);
		// The count is cast to short, so the list must stay within short.MaxValue entries for the
		// prefix to match the beans written.
		WriteShort (buf, (short)rewards.Count);
		for (int i = 0; i < rewards.Count; i++)
		{
			WriteBean (buf, rewards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		result = ReadInt (buf);
		// Items are added to the existing list, so a fresh instance ends with exactly the decoded
		// rewards; a count of 0 adds none.
		int rewardsLength = ReadShort (buf);
		for(int i = 0;i < rewardsLength;i++)
		{
			rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}
	
	public int Result {
		get{ return result; }
		set{ result = value; }
	}
	
	public List<Reward> Rewards {
		get{ return rewards; }
		set{ rewards = value; }
	}
	
	public override int GetId()
	{
		return 121105;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		buf.Append("result:" + result + ",");
		buf.Append("rewards:{");
		for(int i = 0;i < rewards.Count;i++)
		{
			buf.Append(rewards[i].ToString() + ",");
		}
		// Trims the comma after the last reward; with no rewards the last character is '{' and
		// nothing is removed, giving "[result:0,rewards:{}]".
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("},");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
