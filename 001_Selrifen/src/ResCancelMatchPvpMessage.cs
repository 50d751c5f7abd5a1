/*
 * A response to a cancel-match PvP request, carrying only the fight type as one int.
 */
using Selrifen.NetWorker;

/* 返回取消匹配pvp */
public class ResCancelMatchPvpMessage : Message {
	private int fightType; // 类型
	
	public ResCancelMatchPvpMessage() {
	}
	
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
		return 120104;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// For fightType 2 this prints [fightType:2].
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
