/*
 * Win-streak reward reply whose only content is a list of Reward beans, sent as a short count
 * followed by each bean.
 */
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;


/// <summary>
/// 连胜奖励回复
/// </summary>
public class ResJinkuCompleteVictoryRewardMessage : Message {

    private List<Reward> rewards = new List<Reward>();//获得连胜奖励列表


    public ResJinkuCompleteVictoryRewardMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteShort (buf, (short)rewards.Count);
		for (int i = 0; i < rewards.Count; i++)
		{
			WriteBean (buf, rewards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		// Reads the count first and then that many Reward beans, appending them to the list the
		// field already holds.
		int rewardsLength = ReadShort (buf);
		for(int i = 0;i < rewardsLength;i++)
		{
			rewards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}
	
	public List<Reward> Rewards {
		get{ return rewards; }
		set{ rewards = value; }
	}
	
	public override int GetId()
	{
		return 126103;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		buf.Append("rewards:{");
		for(int i = 0;i < rewards.Count;i++)
		{
			buf.Append(rewards[i].ToString() + ",");
		}
		// Drops the comma after the last reward; two rewards A and B give "[rewards:{A,B}]", and
		// an empty list gives "[rewards:{}]".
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
