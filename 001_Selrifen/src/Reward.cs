/*
 * A reward bean of four ints: type, id, amount and changed amount, written and read in that order.
 * ResBuyGoodsResultMessage reads a list of these via ReadBean by type name, and its ToString
 * embeds each Reward's own ToString.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class Reward : Bean {
	// 奖励类型
	private int rewardType;
	// 奖励Id
	private int rewardId;
	// 奖励的数量
	private int rewardNumber;
	// 改动的数量
	private int changeNumber;
	
    public Reward()
    {
        
    }

	/// <summary>
	/// This four-int order is the layout on the buffer, and ReadBuff must read in the same
	/// sequence.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, rewardType);
		WriteInt(buf, rewardId);
		WriteInt(buf, rewardNumber);
		WriteInt(buf, changeNumber);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		rewardType = ReadInt(buf);
		rewardId = ReadInt(buf);
		rewardNumber = ReadInt(buf);
		changeNumber = ReadInt(buf);
		return true;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		sb.Append("rewardType:"+rewardType+",");
		sb.Append("rewardId:"+rewardId+",");
		sb.Append("rewardNumber:"+rewardNumber+",");
		sb.Append("changeNumber:"+changeNumber+",");
		// For example, type 1, id 1001, number 5 and change 5 give
		// [rewardType:1,rewardId:1001,rewardNumber:5,changeNumber:5].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}

	// 奖励类型
	public int RewardType { get{return rewardType;} set{rewardType = value;} }
	// 奖励Id
	public int RewardId { get{return rewardId;} set{rewardId = value;} }
	// 奖励的数量
	public int RewardNumber { get{return rewardNumber;} set{rewardNumber = value;} }
	// 改动的数量
	public int ChangeNumber { get{return changeNumber;} set{changeNumber = value;} }
}
