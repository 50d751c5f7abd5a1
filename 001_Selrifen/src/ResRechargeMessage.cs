/*
 * A response to a purchase: a goods id string followed by a short-counted list of Reward beans.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;

/* 返回充值进度变化业务数据 */
public class ResRechargeMessage : Message {
	private string goodsId; // 商品id
	/// <summary>
	/// Starts empty, and ReadBuff appends each decoded Reward to it.
	/// </summary>
	private List<Reward> rewards = new List<Reward>();
	
	public ResRechargeMessage() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		WriteString(buf, goodsId);
		WriteShort(buf, (short)rewards.Count);
		for (int i__ = 0; i__ < rewards.Count; i__++) {
			WriteBean(buf, rewards[i__]);
		}
		return true;
	}
	
	/// <summary>
	/// Reads the string first, then the short count, then exactly that many Reward beans, mirroring
	/// WriteBuff.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf) {
		goodsId = ReadString(buf);
		int count__ = ReadShort(buf);
		for (int i__ = 0; i__ < count__; i__++) {
			rewards.Add((Reward) ReadBean(buf, "Reward"));
		}
		return true;
	}
	
	// 商品id
	public string GoodsId {
		set {goodsId = value;}
		get {return goodsId;}
	}
	
	public List<Reward> Rewards {
		set {rewards = value;}
		get {return rewards;}
	}
	
	public override int GetId() {
		return 303101;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// A null goodsId is left out. With goods g1 and no rewards this prints
	/// [goodsId:g1,rewards:{}], because the second trim removes the comma after the brace.
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		if (goodsId != null) {
			sb.Append("goodsId:" + goodsId.ToString() + ",");
		}
		sb.Append("rewards:{");
		for (int i__ = 0; i__ < rewards.Count; i__++) {
			sb.Append(rewards[i__].ToString()).Append(",");
		}
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("},");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
