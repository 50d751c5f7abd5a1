/*
 * Response that carries a FriendInfo list as a short count followed by each bean in order.
 * ReadBuff reads the count and then that many beans.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 发送好友列表信息.id = 130101.
/// </summary>
public class ResFriendsMessage:Message{
	
	private List<FriendInfo> friends = new List<FriendInfo>();
	
	public ResFriendsMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.LIST
		WriteShort(buf, (short)friends.Count);
		for (int i=0, len=friends.Count; i<len; i++){
			//Write Java Type.BEAN
			WriteBean(buf, friends[i]);
		}
		return true;
	}
	
	/// <summary>
	/// Decoded beans are added to the list already held, and a count of zero or below reads
	/// nothing.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.LIST
		for (int len = ReadShort(buf);len > 0;len--){
			//Read Java Type.BEAN
			friends.Add((FriendInfo)ReadBean(buf, "FriendInfo"));
		}
		return true;
	}
	
	public List<FriendInfo>  Friends{
		set{ friends = value;}
		get{ return friends;}
	}
	
	public override int GetId(){
		return 130101;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		sb.Append("friends:{");
		// Each friend is followed by a comma and the last one is trimmed, so friends A and B
		// render as "[friends:{A,B}]" and an empty list as "[friends:{}]".
		for (int i = 0; i< friends.Count; i++){
			sb.Append(friends[i].ToString()).Append(",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("},");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
