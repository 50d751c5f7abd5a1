/*
 * Request message carrying a battle id, a barrier id and a card group id. WriteBuff emits them as
 * int, string and long, and ReadBuff reads them back in the same order. GetId returns the constant
 * 118201 and GetQueue returns null.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
挑战战役
*/
public class ReqChallengeBattleMessage:Message {
	
	private int battleId ;
	private string barrierId ;
	private long cardGroupId ;
	public ReqChallengeBattleMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		// The barrierId string sits between the int and the long, so the reader must consume the
		// whole string before the long starts. Keep this order aligned with ReadBuff.
		WriteInt( buf,battleId);
		WriteString( buf,barrierId);
		WriteLong( buf,cardGroupId);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		battleId = ReadInt( buf);
		barrierId = ReadString( buf);
		cardGroupId = ReadLong( buf);
		return true;
	}
	
	public int BattleId{
		get { return battleId; } 
  		set { battleId = value; } 
	}
	
	public string BarrierId{
		get { return barrierId; } 
  		set { barrierId = value; } 
	}
	
	public long CardGroupId{
		get { return cardGroupId; } 
  		set { cardGroupId = value; } 
	}
	
	public override int GetId() {
		return 118201;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		builder.Append("battleId:").Append(battleId + ",");
		// barrierId is skipped when null, leaving only battleId and cardGroupId in the text.
		if (barrierId != null) {
			builder.Append("barrierId:").Append(barrierId + ",");
		}
		builder.Append("cardGroupId:").Append(cardGroupId + ",");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
