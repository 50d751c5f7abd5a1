/*
 * Carries twelve integer counters as a Bean. They are written and read as twelve consecutive ints
 * with no tags or count, so each field's position in WriteBuff and ReadBuff is its only identity
 * on the wire. ResPlayerHonorMessage embeds one of these, and ResPlayerHonorHandler stores it on
 * Player.PlayerData. ToString lists every counter in declaration order.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
玩家荣誉记录
*/
public class PlayerHonor:Bean {
	
	/// <summary>
	/// All counters are plain ints with no range check. Each stays 0 until ReadBuff or a setter
	/// fills it.
	/// </summary>
	private int zhousaiBest ;
	private int zhousaiChampion ;
	private int zhousaiSecond ;
	private int zhousaiThird ;
	private int jifenWin ;
	private int yuleWin ;
	private int jinkuCompleteWin ;
	private int moheCompleteWin ;
	private int battle ;
	private int xinghaiNormalCompleteTimes ;
	private int xinghaiNightmareCompleteTimes ;
	private int xinghaiHellCompleteTimes ;
	public PlayerHonor():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		// The order of these twelve writes is the wire layout. Adding, removing or reordering one
		// shifts every later value on the reading side; for example, dropping zhousaiSecond here
		// alone would make ReadBuff load the zhousaiThird value into zhousaiSecond.
		WriteInt( buf,zhousaiBest);
		WriteInt( buf,zhousaiChampion);
		WriteInt( buf,zhousaiSecond);
		WriteInt( buf,zhousaiThird);
		WriteInt( buf,jifenWin);
		WriteInt( buf,yuleWin);
		WriteInt( buf,jinkuCompleteWin);
		WriteInt( buf,moheCompleteWin);
		WriteInt( buf,battle);
		WriteInt( buf,xinghaiNormalCompleteTimes);
		WriteInt( buf,xinghaiNightmareCompleteTimes);
		WriteInt( buf,xinghaiHellCompleteTimes);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		// Must match WriteBuff exactly, with one ReadInt per field in the same order. No length
		// check is made here, so a short buffer behaves however ReadInt handles it.
		zhousaiBest = ReadInt( buf);
		zhousaiChampion = ReadInt( buf);
		zhousaiSecond = ReadInt( buf);
		zhousaiThird = ReadInt( buf);
		jifenWin = ReadInt( buf);
		yuleWin = ReadInt( buf);
		jinkuCompleteWin = ReadInt( buf);
		moheCompleteWin = ReadInt( buf);
		battle = ReadInt( buf);
		xinghaiNormalCompleteTimes = ReadInt( buf);
		xinghaiNightmareCompleteTimes = ReadInt( buf);
		xinghaiHellCompleteTimes = ReadInt( buf);
		return true;
	}

	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// Unlike BarrierInfo, no field here is optional: all twelve are value types, so each one
		// always appears in the text.
		builder.Append("zhousaiBest:").Append(zhousaiBest + ",");
		builder.Append("zhousaiChampion:").Append(zhousaiChampion + ",");
		builder.Append("zhousaiSecond:").Append(zhousaiSecond + ",");
		builder.Append("zhousaiThird:").Append(zhousaiThird + ",");
		builder.Append("jifenWin:").Append(jifenWin + ",");
		builder.Append("yuleWin:").Append(yuleWin + ",");
		builder.Append("jinkuCompleteWin:").Append(jinkuCompleteWin + ",");
		builder.Append("moheCompleteWin:").Append(moheCompleteWin + ",");
		builder.Append("battle:").Append(battle + ",");
		builder.Append("xinghaiNormalCompleteTimes:").Append(xinghaiNormalCompleteTimes + ",");
		builder.Append("xinghaiNightmareCompleteTimes:").Append(xinghaiNightmareCompleteTimes + ",");
		builder.Append("xinghaiHellCompleteTimes:").Append(xinghaiHellCompleteTimes + ",");
		// Strips the comma after the last counter, so the text ends like
		// ...,xinghaiHellCompleteTimes:0].
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
	
	public int ZhousaiBest{
		get { return zhousaiBest; } 
  		set { zhousaiBest = value; } 
	}
	
	public int ZhousaiChampion{
		get { return zhousaiChampion; } 
  		set { zhousaiChampion = value; } 
	}
	
	public int ZhousaiSecond{
		get { return zhousaiSecond; } 
  		set { zhousaiSecond = value; } 
	}
	
	public int ZhousaiThird{
		get { return zhousaiThird; } 
  		set { zhousaiThird = value; } 
	}
	
	public int JifenWin{
		get { return jifenWin; } 
  		set { jifenWin = value; } 
	}
	
	public int YuleWin{
		get { return yuleWin; } 
  		set { yuleWin = value; } 
	}
	
	public int JinkuCompleteWin{
		get { return jinkuCompleteWin; } 
  		set { jinkuCompleteWin = value; } 
	}
	
	public int MoheCompleteWin{
		get { return moheCompleteWin; } 
  		set { moheCompleteWin = value; } 
	}
	
	public int Battle{
		get { return battle; } 
  		set { battle = value; } 
	}
	
	public int XinghaiNormalCompleteTimes{
		get { return xinghaiNormalCompleteTimes; } 
  		set { xinghaiNormalCompleteTimes = value; } 
	}
	
	public int XinghaiNightmareCompleteTimes{
		get { return xinghaiNightmareCompleteTimes; } 
  		set { xinghaiNightmareCompleteTimes = value; } 
	}
	
	public int XinghaiHellCompleteTimes{
		get { return xinghaiHellCompleteTimes; } 
  		set { xinghaiHellCompleteTimes = value; } 
	}
}
