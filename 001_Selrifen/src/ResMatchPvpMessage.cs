/*
 * A response to a match-PvP request, with the same four ints as ResEnterPvpMessage: fight type,
 * result, player state and enter time.
 */
using Selrifen.NetWorker;

/* 返回匹配pvp消息 */
public class ResMatchPvpMessage : Message {
	private int fightType; // 类型
	private int result; // 结果
	private int playerState; // 玩家状态
	private int enterTime; // 进入时间
	
	public ResMatchPvpMessage() {
	}
	
	/// <summary>
	/// The field order must match ReadBuff exactly. Because all four values are ints, a swap would
	/// not fail, but the values would land in the wrong fields.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, fightType);
		WriteInt(buf, result);
		WriteInt(buf, playerState);
		WriteInt(buf, enterTime);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightType = ReadInt(buf);
		result = ReadInt(buf);
		playerState = ReadInt(buf);
		enterTime = ReadInt(buf);
		return true;
	}
	
	// 类型
	public int FightType {
		set {fightType = value;}
		get {return fightType;}
	}
	
	// 结果
	public int Result {
		set {result = value;}
		get {return result;}
	}
	
	// 玩家状态
	public int PlayerState {
		set {playerState = value;}
		get {return playerState;}
	}
	
	// 进入时间
	public int EnterTime {
		set {enterTime = value;}
		get {return enterTime;}
	}
	
	public override int GetId() {
		return 120103;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// Prints, for example, [fightType:3,result:1,playerState:0,enterTime:15].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("fightType:" + fightType + ",");
		sb.Append("result:" + result + ",");
		sb.Append("playerState:" + playerState + ",");
		sb.Append("enterTime:" + enterTime + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
