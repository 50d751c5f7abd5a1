/*
 * Response that carries a single GiftInfo bean in the gifts field. WriteBuff and ReadBuff handle
 * only that bean, and ResGiftHandler forwards it to the gift system.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 礼包数据.id = 114102.
/// </summary>
public class ResGiftMessage:Message{
	
	private GiftInfo gifts;
	
	public ResGiftMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.BEAN
		WriteBean(buf, gifts);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.BEAN
		gifts = (GiftInfo)ReadBean(buf, "GiftInfo");
		return true;
	}
	
	public GiftInfo  Gifts{
		set{ gifts = value;}
		get{ return gifts;}
	}
	
	public override int GetId(){
		return 114102;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// Without a bean the output is "[]". Otherwise it is "[gifts:" followed by the bean's text
		// and a closing bracket.
		if (gifts != null){
			sb.Append("gifts:" + gifts.ToString() + ",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
