/*
 * A response carrying a list of BattleInfo beans, sent as a short count followed by each bean.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;

/* 返回关卡列表业务数据 */
public class ResBattlesMessage : Message {
	/// <summary>
	/// Starts as an empty list, so WriteBuff and ToString work on a fresh instance. ReadBuff adds
	/// to the list rather than replacing it.
	/// </summary>
	private List<BattleInfo> battles = new List<BattleInfo>(); // 已解锁关卡列表
	
	public ResBattlesMessage() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		// The count is cast to short and sent ahead of the beans, and ReadBuff loops that many
		// times.
		WriteShort(buf, (short)battles.Count);
		for (int i__ = 0; i__ < battles.Count; i__++) {
			WriteBean(buf, battles[i__]);
		}
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		int count__ = ReadShort(buf);
		for (int i__ = 0; i__ < count__; i__++) {
			battles.Add((BattleInfo) ReadBean(buf, "BattleInfo"));
		}
		return true;
	}
	
	// 已解锁关卡列表
	public List<BattleInfo> Battles {
		set {battles = value;}
		get {return battles;}
	}
	
	public override int GetId() {
		return 118103;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// Two battles give [battles:{[..],[..]}]. An empty list gives [battles:{}], because the inner
	/// trim only removes a trailing comma, not the brace.
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("battles:{");
		for (int i__ = 0; i__ < battles.Count; i__++) {
			sb.Append(battles[i__].ToString()).Append(",");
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
