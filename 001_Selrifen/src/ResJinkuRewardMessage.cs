/*
 * Battle-result reply: three ints (winTimes, failTimes, win) followed by a list of Reward beans
 * with a short count prefix. WriteBuff and ReadBuff walk these in the same order, and ToString
 * lists the ints before the rewards.
 */
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;


/// <summary>
/// 金库的挑战次数等信息回复
/// </summary>
public class ResJinkuRewardMessage : Message {

    private int winTimes;//当前连胜次数	
    private int failTimes;//失败次数
    private int win;//1玩家赢得当次战斗 0玩家输了当次战斗
    private List<Reward> rewards = new List<Reward>();//获得奖励信息列表


    public ResJinkuRewardMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, winTimes);
		WriteInt (buf, failTimes);
		WriteInt (buf, win);
		// The count goes out as a short, so it must fit in 16 bits; the beans follow immediately,
		// one per entry in list order.
		WriteShort (buf, (short)rewards.Count);
		for (int i = 0; i < rewards.Count; i++)
		{
			WriteBean (buf, rewards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		winTimes = ReadInt (buf);
		failTimes = ReadInt (buf);
		win = ReadInt (buf);
		// The length must be read after the three ints, exactly where WriteBuff put it; entries
		// are appended to the current list.
		int rewardsLength = ReadShort (buf);
		for(int i = 0;i < rewardsLength;i++)
		{
			rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}
	
	public int WinTimes {
		get{ return winTimes; }
		set{ winTimes = value; }
	}
	
	public int FailTimes {
		get{ return failTimes; }
		set{ failTimes = value; }
	}
	
	public int Win {
		get{ return win; }
		set{ win = value; }
	}
	
	public List<Reward> Rewards {
		get{ return rewards; }
		set{ rewards = value; }
	}
	
	public override int GetId()
	{
		return 126102;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		buf.Append("winTimes:" + winTimes + ",");
		buf.Append("failTimes:" + failTimes + ",");
		buf.Append("win:" + win + ",");
		buf.Append("rewards:{");
		for(int i = 0;i < rewards.Count;i++)
		{
			buf.Append(rewards[i].ToString() + ",");
		}
		// With winTimes 3, failTimes 1, win 1 and no rewards, the result is
		// "[winTimes:3,failTimes:1,win:1,rewards:{}]".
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
