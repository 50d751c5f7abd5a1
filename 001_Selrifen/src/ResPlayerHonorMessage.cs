/*
 * Message wrapping a single PlayerHonor bean. WriteBuff emits it with WriteBean, ReadBuff rebuilds
 * it from the type name "PlayerHonor", and GetId returns 102103.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
玩家荣誉记录返回
*/
public class ResPlayerHonorMessage:Message {
	
	private PlayerHonor honor ;
	public ResPlayerHonorMessage():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		WriteBean( buf, honor);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		honor = (PlayerHonor)ReadBean( buf,"PlayerHonor");
		return true;
	}
	
	public PlayerHonor Honor{
		get { return honor; } 
  		set { honor = value; } 
	}
	
	public override int GetId() {
		return 102103;
	}

	public override string GetQueue() {
		return null;
	}


	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// A null honor gives "[]". Otherwise the nested PlayerHonor text appears inside, as
		// [honor:[zhousaiBest:0,...]].
		if (honor != null) {
			builder.Append("honor:").Append(honor.ToString() + ",");
		}
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
}
