/*
 * Message holding a list of ints named rates. It is written as a short count followed by one int
 * per entry and read back the same way. GetId returns 102102.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
新手状态返回
*/
public class ResPlayerNewbieInfoMessage:Message {
	
	private List<int> rates = new List<int>();
	public ResPlayerNewbieInfoMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		// The count travels as a short, so a list of 2 writes 2 followed by two ints. Counts above
		// 32767 wrap under the unchecked cast.
		WriteShort( buf, (short)rates.Count );
		for( int i = 0 ; i < rates.Count ;i++ ) {
			WriteInt( buf, rates[i]);
		}
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		int size0 = (int)ReadShort( buf);
		for( int i = 0; i < size0 ;i++ ){
			// Appends to the existing list, so decoding into a fresh instance yields exactly the
			// sent entries.
			rates.Add(ReadInt( buf));
		}
		return true;
	}
	
	public List<int> Rates{
		get { return rates; } 
  		set { rates = value; } 
	}
	
	public override int GetId() {
		return 102102;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		builder.Append("rates:{");
		for( int i = 0 ; i < rates.Count ;i++ ) {
			builder.Append(rates[i]).Append(",");
		}
		// Renders for example [rates:{1,4}], or [rates:{}] when the list is empty.
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
		builder.Append("},");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
