/*
 * A response with a battle's outcome and rewards: the battle id, the barrier code, the winner and
 * result ints, then a short-prefixed list of Reward beans. WriteBuff and ReadBuff keep the scalar
 * fields first and the list last, so the count is read only after the four fixed fields.
 */
using Selrifen.NetWorker;
using System.Collections.Generic;

/* 返回战斗结果业务数据 */
public class ResChallengeBattleResultMessage : Message {
	private int battleId; // 关卡ID
	private string barrierId; // 关卡Code，与配表数据ID一致
	private int winner; // 胜利方
	private int result; // 结果
	/// <summary>
	/// Starts empty. ReadBuff appends each decoded Reward, so reusing an instance keeps earlier
	/// rewards ahead of the new ones.
	/// </summary>
	private List<Reward> rewards = new List<Reward>(); // 战斗发放奖励信息列表
	
	public ResChallengeBattleResultMessage() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, battleId);
		WriteString(buf, barrierId);
		WriteInt(buf, winner);
		WriteInt(buf, result);
		// The reward count goes out as a short just before the beans, matching the ReadShort loop
		// in ReadBuff.
		WriteShort(buf, (short)rewards.Count);
		for (int i__ = 0; i__ < rewards.Count; i__++) {
			WriteBean(buf, rewards[i__]);
		}
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		battleId = ReadInt(buf);
		barrierId = ReadString(buf);
		winner = ReadInt(buf);
		result = ReadInt(buf);
		int count__ = ReadShort(buf);
		for (int i__ = 0; i__ < count__; i__++) {
			rewards.Add((Reward) ReadBean(buf, "Reward"));
		}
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
	
	// 胜利方
	public int Winner {
		set {winner = value;}
		get {return winner;}
	}
	
	// 结果
	public int Result {
		set {result = value;}
		get {return result;}
	}
	
	// 战斗发放奖励信息列表
	public List<Reward> Rewards {
		set {rewards = value;}
		get {return rewards;}
	}
	
	public override int GetId() {
		return 118102;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// The rewards list gets braces with its own comma trim, then the comma after the closing brace
	/// is trimmed too. With a null barrierId and no rewards this gives
	/// [battleId:1,winner:1,result:0,rewards:{}].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("battleId:" + battleId + ",");
		if (barrierId != null) {
			sb.Append("barrierId:" + barrierId.ToString() + ",");
		}
		sb.Append("winner:" + winner + ",");
		sb.Append("result:" + result + ",");
		sb.Append("rewards:{");
		for (int i__ = 0; i__ < rewards.Count; i__++) {
			sb.Append(rewards[i__].ToString()).Append(",");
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
