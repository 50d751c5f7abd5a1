/*
 * A request carrying a fight type and a card group id, written as an int followed by an id.
 */
using Selrifen.NetWorker;

/* 请求开始匹配pvp信息包 */
public class ReqMatchPvpMessage : Message {
	private int fightType; // 类型
	private long cardGroupId; // 卡组id
	
	public ReqMatchPvpMessage() {
	}
	
	/// <summary>
	/// cardGroupId goes through WriteId and ReadId rather than the long helpers, so both sides must
	/// use the Id pair for the bytes to line up.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, fightType);
		WriteId(buf, cardGroupId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightType = ReadInt(buf);
		cardGroupId = ReadId(buf);
		return true;
	}
	
	// 类型
	public int FightType {
		set {fightType = value;}
		get {return fightType;}
	}
	
	// 卡组id
	public long CardGroupId {
		set {cardGroupId = value;}
		get {return cardGroupId;}
	}
	
	public override int GetId() {
		return 120202;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// Prints, for example, [fightType:1,cardGroupId:42].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("fightType:" + fightType + ",");
		sb.Append("cardGroupId:" + cardGroupId + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
