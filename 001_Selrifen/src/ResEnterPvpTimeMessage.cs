/*
 * A response carrying a fight type and an enter time, both ints and in that order on the wire.
 */
using Selrifen.NetWorker;

/* 返回进入PVP时间 */
public class ResEnterPvpTimeMessage : Message {
	private int fightType; // 类型
	private int enterTime; // 进入时间
	
	public ResEnterPvpTimeMessage() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, fightType);
		WriteInt(buf, enterTime);
		return true;
	}
	
	/// <summary>
	/// Reads fightType before enterTime, matching WriteBuff; both are ints, so a swap would go
	/// unnoticed.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf) {
		fightType = ReadInt(buf);
		enterTime = ReadInt(buf);
		return true;
	}
	
	// 类型
	public int FightType {
		set {fightType = value;}
		get {return fightType;}
	}
	
	// 进入时间
	public int EnterTime {
		set {enterTime = value;}
		get {return enterTime;}
	}
	
	public override int GetId() {
		return 120101;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// For type 1 and time 60 this prints [fightType:1,enterTime:60].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("fightType:" + fightType + ",");
		sb.Append("enterTime:" + enterTime + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
