/*
 * Pairs a player id with a nested ShowInfo bean. The id goes through WriteId and ReadId. The
 * ShowInfo is written with WriteBean, rebuilt by ReadBean from the type name "ShowInfo", and then
 * cast.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
玩家通用信息
*/
public class PlayerShowInfo:Bean {
	
	private long playerId ;
	private ShowInfo showInfo ;
	public PlayerShowInfo():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteId( buf,playerId);
		WriteBean( buf, showInfo);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		playerId = ReadId( buf);
		showInfo = (ShowInfo)ReadBean( buf,"ShowInfo");
		return true;
	}

	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		builder.Append("playerId:").Append(playerId + ",");
		// A null showInfo is omitted. Otherwise its own bracketed text is nested inside, as in
		// [playerId:7,showInfo:[name:a,...]].
		if (showInfo != null) {
			builder.Append("showInfo:").Append(showInfo.ToString() + ",");
		}
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
	
	public long PlayerId{
		get { return playerId; } 
  		set { playerId = value; } 
	}
	
	public ShowInfo ShowInfo{
		get { return showInfo; } 
  		set { showInfo = value; } 
	}
}
