/*
 * A response holding one page of a leaderboard: the rank type, a short-counted list of RankInfo
 * beans, the start and end positions, the total count and the player's own index. The list sits
 * between rankType and rankStart on the wire. ReadBuff must therefore finish the bean loop before
 * it reads the four trailing ints. ResRanksHandler hands the decoded message to the rank list
 * system.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;
	
/* 返回玩家排行榜维护者消息 */
public class ResRanksMessage : Message {
	private int rankType; // 类型
	/// <summary>
	/// Starts empty. ReadBuff appends each decoded RankInfo, so a fresh instance holds exactly the
	/// count that was read.
	/// </summary>
	private List<RankInfo> ranks = new List<RankInfo>(); // 排行玩家信息列表
	private int rankStart; // 起始名次
	private int rankEnd; // 结束名次
	private int rankCount; // 排行榜总数
	private int myIndex; // 个人排名
	
	public ResRanksMessage() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, rankType);
		// The count is cast to short and written before the beans, which tells ReadBuff how many
		// RankInfo entries to decode.
		WriteShort(buf, (short)ranks.Count);
		for (int i__ = 0; i__ < ranks.Count; i__++) {
			WriteBean(buf, ranks[i__]);
		}
		WriteInt(buf, rankStart);
		WriteInt(buf, rankEnd);
		WriteInt(buf, rankCount);
		WriteInt(buf, myIndex);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		rankType = ReadInt(buf);
		int count__ = ReadShort(buf);
		for (int i__ = 0; i__ < count__; i__++) {
			ranks.Add((RankInfo) ReadBean(buf, "RankInfo"));
		}
		rankStart = ReadInt(buf);
		rankEnd = ReadInt(buf);
		rankCount = ReadInt(buf);
		myIndex = ReadInt(buf);
		return true;
	}
	
	// 类型
	public int RankType {
		set {rankType = value;}
		get {return rankType;}
	}
	
	// 排行玩家信息列表
	public List<RankInfo> Ranks {
		set {ranks = value;}
		get {return ranks;}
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
	
	// 排行榜总数
	public int RankCount {
		set {rankCount = value;}
		get {return rankCount;}
	}
	
	// 个人排名
	public int MyIndex {
		set {myIndex = value;}
		get {return myIndex;}
	}
	
	public override int GetId() {
		return 123101;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// Entries appear inside braces, e.g.
	/// [rankType:1,ranks:{[..],[..]},rankStart:1,rankEnd:2,rankCount:50,myIndex:7]. The inner trim
	/// drops the comma after the last entry, and the outer trim drops the one after myIndex.
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("rankType:" + rankType + ",");
		sb.Append("ranks:{");
		for (int i__ = 0; i__ < ranks.Count; i__++) {
			sb.Append(ranks[i__].ToString()).Append(",");
		}
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("},");
		sb.Append("rankStart:" + rankStart + ",");
		sb.Append("rankEnd:" + rankEnd + ",");
		sb.Append("rankCount:" + rankCount + ",");
		sb.Append("myIndex:" + myIndex + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
