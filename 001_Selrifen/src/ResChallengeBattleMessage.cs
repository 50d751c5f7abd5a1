/*
 * A response describing a battle start, serialized in this order: the int battle id, the string
 * barrier code, the card group id, the int result and the int fight state.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;

/* 返回开始战斗数据 */
public class ResChallengeBattleMessage : Message {
	private int battleId; // 关卡ID
	private string barrierId; // 关卡Code，与配表数据ID一致
	private long cardGroupId; // 出站卡组Id
	private int result; // 结果
	private int fightstate; // 战斗状态
	
	public ResChallengeBattleMessage() {
	}
	
	/// <summary>
	/// Writes cardGroupId with WriteLong, while ReqMatchPvpMessage sends its card group id with
	/// WriteId. Each class must keep its own pairing with ReadLong or ReadId.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, battleId);
		WriteString(buf, barrierId);
		WriteLong(buf, cardGroupId);
		WriteInt(buf, result);
		WriteInt(buf, fightstate);
		return true;
	}
	
	/// <summary>
	/// Reads the five fields in the same sequence WriteBuff writes them; the string sits second,
	/// between two ints.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf) {
		battleId = ReadInt(buf);
		barrierId = ReadString(buf);
		cardGroupId = ReadLong(buf);
		result = ReadInt(buf);
		fightstate = ReadInt(buf);
		return true;
	}
	
	// 关卡ID
	public int BattleId {
		set {battleId = value;}
		get {return battleId;}
	}
	
	// 关卡Code，与配表数据ID一致
	public string BarrierId {
		set {barrierId = value;}
		get {return barrierId;}
	}
	
	// 出站卡组Id
	public long CardGroupId {
		set {cardGroupId = value;}
		get {return cardGroupId;}
	}
	
	// 结果
	public int Result {
		set {result = value;}
		get {return result;}
	}
	
	// 战斗状态
	public int Fightstate {
		set {fightstate = value;}
		get {return fightstate;}
	}
	
	public override int GetId() {
		return 118101;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// A null barrierId is omitted from the text; otherwise the output looks like
	/// [battleId:1,barrierId:b1,cardGroupId:9,result:0,fightstate:1].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("battleId:" + battleId + ",");
		if (barrierId != null) {
			sb.Append("barrierId:" + barrierId.ToString() + ",");
		}
		sb.Append("cardGroupId:" + cardGroupId + ",");
		sb.Append("result:" + result + ",");
		sb.Append("fightstate:" + fightstate + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
