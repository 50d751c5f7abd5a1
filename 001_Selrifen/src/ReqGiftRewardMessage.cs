/*
 * Request that carries one gift id. WriteBuff encodes the id as its only field and ReadBuff
 * decodes it from the same position, so the two methods must stay in step.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 领取礼包.id = 114201.
/// </summary>
public class ReqGiftRewardMessage:Message{
	
	private int giftId;
	
	public ReqGiftRewardMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.INT
		WriteInt(buf, giftId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.INT
		giftId = ReadInt(buf);
		return true;
	}
	
	public int GiftId{
		set{ giftId = value;}
		get{ return giftId;}
	}
	
	public override int GetId(){
		return 114201;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		sb.Append("giftId:" + giftId + ",");
		// With giftId 7 the builder holds "[giftId:7," and the trim turns it into "[giftId:7]".
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
