/*
 * A request carrying a single battle id, written and read as one int.
 */
using Selrifen.NetWorker;

/* 请求进入关卡战斗 */
public class ReqEnterBattleMessage : Message {
	private int battleId; // 关卡ID
	
	public ReqEnterBattleMessage() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, battleId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		battleId = ReadInt(buf);
		return true;
	}
	
	// 关卡ID
	public int BattleId {
		set {battleId = value;}
		get {return battleId;}
	}
	
	/// <summary>
	/// Returns a constant id for this message type, and GetQueue returns null for it.
	/// </summary>
	public override int GetId() {
		return 118202;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// For battleId 3 this prints [battleId:3].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("battleId:" + battleId + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
