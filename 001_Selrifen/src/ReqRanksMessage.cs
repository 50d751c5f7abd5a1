/*
 * A request for a slice of a leaderboard: an int rank type plus start and end positions, written
 * as three ints in that order.
 */
using Selrifen.NetWorker;

/* 请求玩家排行榜维护者消息 */
public class ReqRanksMessage : Message {
	private int rankType; // 类型
	private int rankStart; // 起始名次
	private int rankEnd; // 结束名次
	
	public ReqRanksMessage() {
	}
	
	/// <summary>
	/// The order type, start, end must match ReadBuff, because all three are ints and a swap would
	/// decode without error into the wrong fields.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, rankType);
		WriteInt(buf, rankStart);
		WriteInt(buf, rankEnd);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		rankType = ReadInt(buf);
		rankStart = ReadInt(buf);
		rankEnd = ReadInt(buf);
		return true;
	}
	
	// 类型
	public int RankType {
		set {rankType = value;}
		get {return rankType;}
	}
	
	// 起始名次
	public int RankStart {
		set {rankStart = value;}
		get {return rankStart;}
	}
	
	// 结束名次
	public int RankEnd {
		set {rankEnd = value;}
		get {return rankEnd;}
	}
	
	public override int GetId() {
		return 123201;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// For type 1, start 1 and end 10 this prints [rankType:1,rankStart:1,rankEnd:10].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("rankType:" + rankType + ",");
		sb.Append("rankStart:" + rankStart + ",");
		sb.Append("rankEnd:" + rankEnd + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
