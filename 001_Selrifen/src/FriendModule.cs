/*
 * Friend-list types: a FriendInfo bean pairing an id with a ShowInfo bean, and four handlers that
 * pass incoming friend responses to GameCenter.socialSystem. It also holds three requests, to add
 * a friend by id or by name and to remove one by id. Each type keeps the same field order in
 * WriteBuff and ReadBuff. The handlers do nothing beyond one cast and one call.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// Written as id, then the ShowInfo bean. ReadBuff reads the bean by the name "ShowInfo" and casts
/// it, so the name and the cast must agree.
/// </summary>
public class FriendInfo : Selrifen.NetWorker.Bean {
	long friendId;
	ShowInfo showInfo;

	public FriendInfo() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, friendId);
		WriteBean(buf, showInfo);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		friendId=ReadId(buf);
		showInfo=(ShowInfo)ReadBean(buf, "ShowInfo");
		return true;
	}
	
	/// <summary>
	/// A null showInfo is omitted, so the dump is then just [friendId:N].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("friendId:"+friendId+",");
		if (showInfo!=null) {
			sb.Append("showInfo:"+showInfo.ToString()+",");
		}

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public long FriendId {
		get {return friendId;}
		set {friendId=value;}
	}
	
	public ShowInfo ShowInfo {
		get {return showInfo;}
		set {showInfo=value;}
	}
}
public class ResAddFriendHandler : Selrifen.NetWorker.Handler {
	
	public ResAddFriendHandler(){}
	
	public override void Action() {
		// Each handler casts message to one response type and makes one call. A message of another
		// type makes the cast throw before socialSystem is reached.
		ResAddFriendMessage msg = (ResAddFriendMessage)message;
		GameCenter.socialSystem.OnAddFriendResult(msg);
	}
}
public class ResDelFriendHandler : Selrifen.NetWorker.Handler {
	
	public ResDelFriendHandler(){}
	
	public override void Action() {
		ResDelFriendMessage msg = (ResDelFriendMessage)message;
		GameCenter.socialSystem.OnDelFriend(msg);
	}
}
public class ResFriendInfoHandler : Selrifen.NetWorker.Handler {
	
	public ResFriendInfoHandler(){}
	
	public override void Action() {
		ResFriendInfoMessage msg = (ResFriendInfoMessage)message;
		GameCenter.socialSystem.OnFriendInfoChange(msg);
	}
}
public class ResFriendsHandler : Selrifen.NetWorker.Handler {
	
	public ResFriendsHandler(){}
	
	public override void Action() {
		ResFriendsMessage msg = (ResFriendsMessage)message;
		GameCenter.socialSystem.OnFriendInfo(msg);
	}
}
/// <summary>
/// The name travels as a string via WriteString/ReadString, unlike the id-based requests below,
/// which use WriteId.
/// </summary>
public class ReqAddFriendByNameMessage : Selrifen.NetWorker.Message {
	string friendName;

	public ReqAddFriendByNameMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteString(buf, friendName);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		friendName=ReadString(buf);
		return true;
	}
	
	public string FriendName {
		get {return friendName;}
		set {friendName=value;}
	}
	
	public override int GetId() {
		return 130202;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	/// <summary>
	/// A null friendName is skipped, so the builder holds only "[" and the result is "[]". A name
	/// such as abc gives [friendName:abc].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		if (friendName!=null) {
			sb.Append("friendName:"+friendName.ToString()+",");
		}

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
public class ReqAddFriendMessage : Selrifen.NetWorker.Message {
	long friendId;

	public ReqAddFriendMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, friendId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		friendId=ReadId(buf);
		return true;
	}
	
	public long FriendId {
		get {return friendId;}
		set {friendId=value;}
	}
	
	public override int GetId() {
		return 130201;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	/// <summary>
	/// For friendId 42 this prints [friendId:42].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("friendId:"+friendId+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
/// <summary>
/// Same layout as ReqAddFriendMessage, one id via WriteId/ReadId; the two differ only in the value
/// GetId returns.
/// </summary>
public class ReqDelFriendMessage : Selrifen.NetWorker.Message {
	long friendId;

	public ReqDelFriendMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, friendId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		friendId=ReadId(buf);
		return true;
	}
	
	public long FriendId {
		get {return friendId;}
		set {friendId=value;}
	}
	
	public override int GetId() {
		return 130203;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("friendId:"+friendId+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
