/*
 * Message with seven int counters followed by two int lists, cards and selectCards. WriteBuff
 * emits the seven ints, then for each list a short count followed by that many ints. ReadBuff
 * reads in the same order, so all of the cards entries must be consumed before the selectCards
 * count is read. GetId returns 128101, and ToString renders both lists in braces.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
魔核胜利次数信息返回
*/
public class ResMoheWinTimesMessage:Message {
	
	private int freeTimes ;
	private int openTimes ;
	private int opening ;
	private int winTimes ;
	private int failTimes ;
	private int drawTimes ;
	private int nextRace ;
	/// <summary>
	/// Both lists start empty so that WriteBuff and ToString can read Count directly. The setters
	/// must not assign null, because those Count reads would then throw.
	/// </summary>
	private List<int> cards = new List<int>();
	private List<int> selectCards = new List<int>();
	public ResMoheWinTimesMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteInt( buf,freeTimes);
		WriteInt( buf,openTimes);
		WriteInt( buf,opening);
		WriteInt( buf,winTimes);
		WriteInt( buf,failTimes);
		WriteInt( buf,drawTimes);
		WriteInt( buf,nextRace);
		// The count goes out as a short; for example, cards holding 3 ids writes 3 followed by
		// three ints. A count above 32767 wraps under the default unchecked cast and no longer
		// matches the number of ints that follow.
		WriteShort( buf, (short)cards.Count );
		for( int i = 0 ; i < cards.Count ;i++ ) {
			WriteInt( buf, cards[i]);
		}
		WriteShort( buf, (short)selectCards.Count );
		for( int i = 0 ; i < selectCards.Count ;i++ ) {
			WriteInt( buf, selectCards[i]);
		}
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		freeTimes = ReadInt( buf);
		openTimes = ReadInt( buf);
		opening = ReadInt( buf);
		winTimes = ReadInt( buf);
		failTimes = ReadInt( buf);
		drawTimes = ReadInt( buf);
		nextRace = ReadInt( buf);
		// size0 bounds the cards loop. A zero or negative count reads no ints, and the next short
		// is then taken as the selectCards count.
		int size0 = (int)ReadShort( buf);
		for( int i = 0; i < size0 ;i++ ){
			// Adds to whatever the list already holds, so decoding into a reused instance keeps
			// the earlier cards.
			cards.Add(ReadInt( buf));
		}
		int size1 = (int)ReadShort( buf);
		for( int i = 0; i < size1 ;i++ ){
			selectCards.Add(ReadInt( buf));
		}
		return true;
	}
	
	public int FreeTimes{
		get { return freeTimes; } 
  		set { freeTimes = value; } 
	}
	
	public int OpenTimes{
		get { return openTimes; } 
  		set { openTimes = value; } 
	}
	
	public int Opening{
		get { return opening; } 
  		set { opening = value; } 
	}
	
	public int WinTimes{
		get { return winTimes; } 
  		set { winTimes = value; } 
	}
	
	public int FailTimes{
		get { return failTimes; } 
  		set { failTimes = value; } 
	}
	
	public int DrawTimes{
		get { return drawTimes; } 
  		set { drawTimes = value; } 
	}
	
	public int NextRace{
		get { return nextRace; } 
  		set { nextRace = value; } 
	}
	
	public List<int> Cards{
		get { return cards; } 
  		set { cards = value; } 
	}
	
	public List<int> SelectCards{
		get { return selectCards; } 
  		set { selectCards = value; } 
	}
	
	public override int GetId() {
		return 128101;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		builder.Append("freeTimes:").Append(freeTimes + ",");
		builder.Append("openTimes:").Append(openTimes + ",");
		builder.Append("opening:").Append(opening + ",");
		builder.Append("winTimes:").Append(winTimes + ",");
		builder.Append("failTimes:").Append(failTimes + ",");
		builder.Append("drawTimes:").Append(drawTimes + ",");
		builder.Append("nextRace:").Append(nextRace + ",");
		// Each list is rendered as name:{a,b,...}. The trim after the loop removes the comma after
		// the last item; an empty list is shown as cards:{}.
		builder.Append("cards:{");
		for( int i = 0 ; i < cards.Count ;i++ ) {
			builder.Append(cards[i]).Append(",");
		}
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
		builder.Append("},");
		builder.Append("selectCards:{");
		for( int i = 0 ; i < selectCards.Count ;i++ ) {
			builder.Append(selectCards[i]).Append(",");
		}
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
		builder.Append("},");
		// Removes the comma after the selectCards block, giving for example
		// ...,cards:{1,2},selectCards:{}].
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
