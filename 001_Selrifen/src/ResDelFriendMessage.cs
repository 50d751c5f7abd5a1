/*
 * Response with an int reason followed by a long friend id. WriteBuff and ReadBuff keep that
 * order, and the id goes through WriteId and ReadId rather than the plain long helpers.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 删除好友.id = 130103.
/// </summary>
public class ResDelFriendMessage:Message{
	
	private int reason;
	
	private long friendId;
	
	public ResDelFriendMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.INT
		WriteInt(buf, reason);
		//Write Java Type.LONG
		WriteId(buf, friendId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.INT
		reason = ReadInt(buf);
		//Read Java Type.LONG
		friendId = ReadId(buf);
		return true;
	}
	
	public int Reason{
		set{ reason = value;}
		get{ return reason;}
	}
	
	public long  FriendId{
		set{ friendId = value;}
		get{ return friendId;}
	}
	
	public override int GetId(){
		return 130103;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// Both fields are always appended, so reason 0 and friendId 42 give
		// "[reason:0,friendId:42]" once the final comma is removed.
		sb.Append("reason:" + reason + ",");
		sb.Append("friendId:" + friendId + ",");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
