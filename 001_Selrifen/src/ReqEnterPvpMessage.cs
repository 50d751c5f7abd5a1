/*
 * A request carrying one fight type, sent as a single int.
 */
using Selrifen.NetWorker;

/* 请求进入pvp信息包 */
public class ReqEnterPvpMessage : Message {
	private int fightType; // 类型
	
	public ReqEnterPvpMessage() {
	}
	
	/// <summary>
	/// Writes the raw int; the handlers for the matching responses cast that field to the FightType
	/// enum.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, fightType);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightType = ReadInt(buf);
		return true;
	}
	
	// 类型
	public int FightType {
		set {fightType = value;}
		get {return fightType;}
	}
	
	public override int GetId() {
		return 120201;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// For fightType 1 this prints [fightType:1].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("fightType:" + fightType + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
