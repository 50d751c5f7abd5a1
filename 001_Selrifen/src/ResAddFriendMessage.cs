/*
 * Response that holds an int reason and a FriendInfo bean. WriteBuff and ReadBuff both handle
 * reason first and the bean second, and this order must match on both sides or the bean would be
 * decoded from the wrong bytes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 增加好友.id = 130102.
/// </summary>
public class ResAddFriendMessage:Message{
	
	private int reason;
	
	private FriendInfo friend;
	
	public ResAddFriendMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.INT
		WriteInt(buf, reason);
		//Write Java Type.BEAN
		WriteBean(buf, friend);
		return true;
	}
	
	/// <summary>
	/// The bean type name is passed as a string and the returned object is cast to FriendInfo, so
	/// the name and the cast must agree or the cast throws.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.INT
		reason = ReadInt(buf);
		//Read Java Type.BEAN
		friend = (FriendInfo)ReadBean(buf, "FriendInfo");
		return true;
	}
	
	public int Reason{
		set{ reason = value;}
		get{ return reason;}
	}
	
	public FriendInfo  Friend{
		set{ friend = value;}
		get{ return friend;}
	}
	
	public override int GetId(){
		return 130102;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// reason is always shown and friend only when not null, so reason 1 with no friend gives
		// "[reason:1]".
		sb.Append("reason:" + reason + ",");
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
