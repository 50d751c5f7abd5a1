/*
 * Response that wraps one FriendInfo bean. WriteBuff writes it with WriteBean, and ReadBuff
 * rebuilds it by type name and casts it back.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 好友信息.id = 130104.
/// </summary>
public class ResFriendInfoMessage:Message{
	
	private FriendInfo friend;
	
	public ResFriendInfoMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.BEAN
		WriteBean(buf, friend);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.BEAN
		friend = (FriendInfo)ReadBean(buf, "FriendInfo");
		return true;
	}
	
	public FriendInfo  Friend{
		set{ friend = value;}
		get{ return friend;}
	}
	
	public override int GetId(){
		return 130104;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// A null friend contributes nothing, leaving "[]". A present one appears as "[friend:...]"
		// using the bean's own text.
		if (friend != null){
			sb.Append("friend:" + friend.ToString() + ",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
