/*
 * A response listing a player's recharge records: a short-counted RechargeInfo list, then two ints
 * for the total money recharged in yuan and the total diamonds.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;

/* 返回玩家充值内容列表 */
public class ResRechargesMessage : Message {
	private List<RechargeInfo> recharges = new List<RechargeInfo>(); // 充值信息列表
	private int rechargeMoney; //元为单位的充值总金额
	private int rechargeDiamond; //钻石充值总量
	public ResRechargesMessage() {
	}
	
	/// <summary>
	/// The list comes first on the wire, so the two totals can only be read after every
	/// RechargeInfo bean is decoded. Money comes before diamonds in both methods.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteShort(buf, (short)recharges.Count);
		for (int i__ = 0; i__ < recharges.Count; i__++) {
			WriteBean(buf, recharges[i__]);
		}
		WriteInt(buf, rechargeMoney);
		WriteInt(buf, rechargeDiamond);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		int count__ = ReadShort(buf);
		for (int i__ = 0; i__ < count__; i__++) {
			recharges.Add((RechargeInfo) ReadBean(buf, "RechargeInfo"));
		}
		rechargeMoney = ReadInt(buf);
		rechargeDiamond = ReadInt(buf);
		return true;
	}
	
	// 充值信息列表
	public List<RechargeInfo> Recharges {
		set {recharges = value;}
		get {return recharges;}
	}
	/// <summary>
	/// 元为单位的充值总金额
	/// </summary>
	/// <value>The rechargeMoney.</value>
	public int RechargeMoney {
		get {
			return rechargeMoney;
		}
		set {
			rechargeMoney = value;
		}
	}

	/// <summary>
	/// 钻石充值总量
	/// </summary>
	/// <value>The rechargeDiamond.</value>
	public int RechargeDiamond {
		get {
			return rechargeDiamond;
		}
		set {
			rechargeDiamond = value;
		}
	}

	public override int GetId() {
		return 303102;
	}
		
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// For one record and totals of 6 and 60 this prints
	/// [recharges:{[goodsId:g1,buyedTimes:1]},rechargeMoney:6,rechargeDiamond:60].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("recharges:{");
		for (int i__ = 0; i__ < recharges.Count; i__++) {
			sb.Append(recharges[i__].ToString()).Append(",");
		}
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("},");
		sb.Append("rechargeMoney:" + rechargeMoney + ",");
		sb.Append("rechargeDiamond:" + rechargeDiamond + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
