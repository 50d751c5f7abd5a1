/*
 * Message carrying a player's base profile: an id, a nested ShowInfo bean, an email string and
 * three int balances. WriteBuff writes them in declaration order using WriteId, WriteBean,
 * WriteString and WriteInt. ReadBuff reads them back in the same order, rebuilding ShowInfo by
 * type name. ResPlayerBaseInfoHandler consumes the result, and GetId returns 102101.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
玩家基本信息
*/
public class ResPlayerBaseInfoMessage:Message {
	
	private long playerId ;
	private ShowInfo showInfo ;
	private string email ;
	private int diamond ;
	private int gold ;
	private int dust ;
	public ResPlayerBaseInfoMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteId( buf,playerId);
		WriteBean( buf, showInfo);
		WriteString( buf,email);
		// The wire order is diamond, gold, dust, and ReadBuff must keep it. Swapping two ReadInt
		// calls would silently exchange the balances.
		WriteInt( buf,diamond);
		WriteInt( buf,gold);
		WriteInt( buf,dust);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		playerId = ReadId( buf);
		// ReadBean is given the type name "ShowInfo" and its result is cast. A non-null result of
		// any other type makes the cast throw.
		showInfo = (ShowInfo)ReadBean( buf,"ShowInfo");
		email = ReadString( buf);
		diamond = ReadInt( buf);
		gold = ReadInt( buf);
		dust = ReadInt( buf);
		return true;
	}
	
	public long PlayerId{
		get { return playerId; } 
  		set { playerId = value; } 
	}
	
	public ShowInfo ShowInfo{
		get { return showInfo; } 
  		set { showInfo = value; } 
	}
	
	public string Email{
		get { return email; } 
  		set { email = value; } 
	}
	
	public int Diamond{
		get { return diamond; } 
  		set { diamond = value; } 
	}
	
	public int Gold{
		get { return gold; } 
  		set { gold = value; } 
	}
	
	public int Dust{
		get { return dust; } 
  		set { dust = value; } 
	}
	
	public override int GetId() {
		return 102101;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		builder.Append("playerId:").Append(playerId + ",");
		// A null showInfo or email is left out, while the ints always appear; with both null the
		// text is like [playerId:7,diamond:0,gold:100,dust:5].
		if (showInfo != null) {
			builder.Append("showInfo:").Append(showInfo.ToString() + ",");
		}
		if (email != null) {
			builder.Append("email:").Append(email + ",");
		}
		builder.Append("diamond:").Append(diamond + ",");
		builder.Append("gold:").Append(gold + ",");
		builder.Append("dust:").Append(dust + ",");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
