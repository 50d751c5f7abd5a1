/*
 * Request message with one int, rates, written and read as a single int. GetId returns 102204.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
新手指引
*/
public class ReqNewRateMessage:Message {
	
	private int rates ;
	public ReqNewRateMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		// Sends a single value per message, whereas ResPlayerNewbieInfoMessage carries a list of
		// ints under the same field name.
		WriteInt( buf,rates);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		rates = ReadInt( buf);
		return true;
	}
	
	public int Rates{
		get { return rates; } 
  		set { rates = value; } 
	}
	
	public override int GetId() {
		return 102204;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// The output is always [rates:N], for example [rates:3].
		builder.Append("rates:").Append(rates + ",");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
