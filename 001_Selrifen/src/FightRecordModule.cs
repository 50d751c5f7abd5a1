/*
 * Two request messages, one empty and one holding a fight id, sit beside two response messages.
 * One response holds a list of FightRecordInfo summaries, the other a full RecordingInfo with a
 * result int. The two handlers cast the inherited message field to the matching response type and
 * pass it straight to GameCenter.battleVideoSystem. They do nothing else, so they rely on being
 * given the right message type.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ResFightRecordHandler : Selrifen.NetWorker.Handler {
	
	public ResFightRecordHandler(){}
	
	public override void Action() {
		// The cast throws InvalidCastException if message holds a non-null object of another type;
		// nothing is checked before the call.
		ResFightRecordMessage msg = (ResFightRecordMessage)message;
		GameCenter.battleVideoSystem.OnFightRecord(msg);
	}
}
public class ResFightRecordListHandler : Selrifen.NetWorker.Handler {
	
	public ResFightRecordListHandler(){}
	
	public override void Action() {
		ResFightRecordListMessage msg = (ResFightRecordListMessage)message;
		GameCenter.battleVideoSystem.OnFightRecordList(msg);
	}
}
/// <summary>
/// No payload: both buffer methods succeed without touching the buffer, and ToString returns "[]".
/// </summary>
public class ReqFightRecordListMessage : Selrifen.NetWorker.Message {

	public ReqFightRecordListMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		return true;
	}
	
	public override int GetId() {
		return 119202;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
public class ReqFightRecordMessage : Selrifen.NetWorker.Message {
	long fightId;

	public ReqFightRecordMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		// The id uses WriteId/ReadId, matching how fightId is encoded in FightRecordInfo and
		// RecordingInfo.
		WriteId(buf, fightId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightId=ReadId(buf);
		return true;
	}
	
	public long FightId {
		get {return fightId;}
		set {fightId=value;}
	}
	
	public override int GetId() {
		return 119201;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("fightId:"+fightId+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
public class ResFightRecordListMessage : Selrifen.NetWorker.Message {
	List<FightRecordInfo> recordList=new List<FightRecordInfo>();

	public ResFightRecordListMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		// The count is cast to short, so only lists of up to 32767 records come back with the same
		// count from ReadShort.
		WriteShort(buf, (short)recordList.Count);
		for (int i=0;i<recordList.Count;i++) {
			WriteBean(buf, recordList[i]);
		}
		return true;
	}
	
	/// <summary>
	/// Appends to recordList, which starts empty, so a second ReadBuff on the same instance would
	/// keep the first batch as well.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf) {
		int countrecordList=ReadShort(buf);
		for (int i=0;i<countrecordList;i++) {
			recordList.Add((FightRecordInfo)ReadBean(buf, "FightRecordInfo"));
		}
		return true;
	}
	
	public List<FightRecordInfo> RecordList {
		get {return recordList;}
		set {recordList=value;}
	}
	
	public override int GetId() {
		return 119102;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("recordList:{");
		for (int i=0;i<recordList.Count;i++) {
			sb.Append(recordList[i].ToString()).Append(",");
		}
		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("},");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
public class ResFightRecordMessage : Selrifen.NetWorker.Message {
	long fightId;
	int result;
	RecordingInfo record;

	public ResFightRecordMessage() {}
	/// <summary>
	/// The order is id, result int, then the nested RecordingInfo bean.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, fightId);
		WriteInt(buf, result);
		WriteBean(buf, record);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightId=ReadId(buf);
		result=ReadInt(buf);
		record=(RecordingInfo)ReadBean(buf, "RecordingInfo");
		return true;
	}
	
	public long FightId {
		get {return fightId;}
		set {fightId=value;}
	}
	
	public int Result {
		get {return result;}
		set {result=value;}
	}
	
	public RecordingInfo Record {
		get {return record;}
		set {record=value;}
	}
	
	public override int GetId() {
		return 119101;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	/// <summary>
	/// A null record is skipped, giving for example [fightId:9,result:0].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("fightId:"+fightId+",");
		sb.Append("result:"+result+",");
		if (record!=null) {
			sb.Append("record:"+record.ToString()+",");
		}

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
