/*
 * Holds one leaderboard entry: a player id, that player's ShowInfo and three long values. It
 * writes them to and reads them from a ByteBuffer through the Bean helpers. WriteBuff and ReadBuff
 * use the same field order, and any change must keep that order on both sides.
 */
using Selrifen.NetWorker;

/* 排行信息 */
public class RankInfo: Bean {
	private long playerId; // 玩家id
	private ShowInfo showInfo; // 展示基本信息
	private long parameter1; // 排行
	private long parameter2; // 排行
	private long parameter3; // 排行
	
	public RankInfo() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, playerId);
		WriteBean(buf, showInfo);
		WriteLong(buf, parameter1);
		WriteLong(buf, parameter2);
		WriteLong(buf, parameter3);
		return true;
	}
	
	/// <summary>
	/// Reads in exactly the order WriteBuff writes: the id through ReadId, the ShowInfo bean by its
	/// type name, then parameter1 to parameter3.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf) {
		playerId = ReadId(buf);
		showInfo = (ShowInfo)ReadBean(buf, "ShowInfo");
		parameter1 = ReadLong(buf);
		parameter2 = ReadLong(buf);
		parameter3 = ReadLong(buf);
		return true;
	}
	
		
	/// <summary>
	/// Builds text such as [playerId:5,parameter1:1,parameter2:2,parameter3:3], leaving out
	/// showInfo when it is null and trimming the last comma before the closing bracket.
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("playerId:" + playerId + ",");
		if (showInfo != null) {
			sb.Append("showInfo:" + showInfo.ToString() + ",");
		}
		sb.Append("parameter1:" + parameter1 + ",");
		sb.Append("parameter2:" + parameter2 + ",");
		sb.Append("parameter3:" + parameter3 + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	// 玩家id
	public long PlayerId {
		set {playerId = value;}
		get {return playerId;}
	}
	
	// 展示基本信息
	public ShowInfo ShowInfo {
		set {showInfo = value;}
		get {return showInfo;}
	}
	
	// 排行
	public long Parameter1 {
		set {parameter1 = value;}
		get {return parameter1;}
	}
	
	// 排行
	public long Parameter2 {
		set {parameter2 = value;}
		get {return parameter2;}
	}
	
	// 排行
	public long Parameter3 {
		set {parameter3 = value;}
		get {return parameter3;}
	}
}
