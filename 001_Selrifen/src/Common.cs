/*
 * Bean types that nest inside messages and other beans: fight record summaries, a recorded
 * operation, a full recording and a fight outcome. Each serializes its fields in a fixed order
 * through WriteBuff and restores them in the same order through ReadBuff. Nested beans and
 * messages go through WriteBean and ReadBean, where the type name passed to ReadBean must match
 * the cast applied to its result. RecordingInfo bundles Client.cs round messages, OperateInfo
 * entries and a ResultInfo, so changing any nested layout changes the bytes of the whole
 * recording.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// fightId is written with WriteId and read with ReadId, a different pair from the
/// WriteLong/ReadLong used for seeds. Both sides must keep using the same pair.
/// </summary>
public class FightRecordInfo : Selrifen.NetWorker.Bean {
	long fightId;
	int fightType;
	BoxerInfo boxer1;
	BoxerInfo boxer2;
	int fightTime;

	public FightRecordInfo() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, fightId);
		WriteInt(buf, fightType);
		WriteBean(buf, boxer1);
		WriteBean(buf, boxer2);
		WriteInt(buf, fightTime);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightId=ReadId(buf);
		fightType=ReadInt(buf);
		boxer1=(BoxerInfo)ReadBean(buf, "BoxerInfo");
		boxer2=(BoxerInfo)ReadBean(buf, "BoxerInfo");
		fightTime=ReadInt(buf);
		return true;
	}
	
	/// <summary>
	/// Null boxers are left out of the dump rather than printed. A record with both boxers null
	/// gives, for example, [fightId:7,fightType:1,fightTime:30].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("fightId:"+fightId+",");
		sb.Append("fightType:"+fightType+",");
		if (boxer1!=null) {
			sb.Append("boxer1:"+boxer1.ToString()+",");
		}
		if (boxer2!=null) {
			sb.Append("boxer2:"+boxer2.ToString()+",");
		}
		sb.Append("fightTime:"+fightTime+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public long FightId {
		get {return fightId;}
		set {fightId=value;}
	}
	
	public int FightType {
		get {return fightType;}
		set {fightType=value;}
	}
	
	public BoxerInfo Boxer1 {
		get {return boxer1;}
		set {boxer1=value;}
	}
	
	public BoxerInfo Boxer2 {
		get {return boxer2;}
		set {boxer2=value;}
	}
	
	public int FightTime {
		get {return fightTime;}
		set {fightTime=value;}
	}
}
/// <summary>
/// Same layout as FightRecordInfo, except both boxers travel as strings via WriteString/ReadString
/// instead of nested BoxerInfo beans. The two types therefore cannot read each other's bytes.
/// </summary>
public class FightRecordStrInfo : Selrifen.NetWorker.Bean {
	long fightId;
	int fightType;
	string boxer1;
	string boxer2;
	int fightTime;

	public FightRecordStrInfo() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, fightId);
		WriteInt(buf, fightType);
		WriteString(buf, boxer1);
		WriteString(buf, boxer2);
		WriteInt(buf, fightTime);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightId=ReadId(buf);
		fightType=ReadInt(buf);
		boxer1=ReadString(buf);
		boxer2=ReadString(buf);
		fightTime=ReadInt(buf);
		return true;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("fightId:"+fightId+",");
		sb.Append("fightType:"+fightType+",");
		if (boxer1!=null) {
			// boxer1 is already a string, so ToString returns it unchanged; null strings are
			// skipped as in FightRecordInfo.
			sb.Append("boxer1:"+boxer1.ToString()+",");
		}
		if (boxer2!=null) {
			sb.Append("boxer2:"+boxer2.ToString()+",");
		}
		sb.Append("fightTime:"+fightTime+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public long FightId {
		get {return fightId;}
		set {fightId=value;}
	}
	
	public int FightType {
		get {return fightType;}
		set {fightType=value;}
	}
	
	public string Boxer1 {
		get {return boxer1;}
		set {boxer1=value;}
	}
	
	public string Boxer2 {
		get {return boxer2;}
		set {boxer2=value;}
	}
	
	public int FightTime {
		get {return fightTime;}
		set {fightTime=value;}
	}
}
/// <summary>
/// Fields are written int, long, int, int, bean, int. Because operateType comes after the nested
/// Deploy bean, ReadBuff must finish reading deploy before it reaches operateType.
/// </summary>
public class OperateInfo : Selrifen.NetWorker.Bean {
	int boxerIndex;
	long seed;
	int round;
	int durationRoundTime;
	Deploy deploy;
	int operateType;

	public OperateInfo() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, boxerIndex);
		WriteLong(buf, seed);
		WriteInt(buf, round);
		WriteInt(buf, durationRoundTime);
		WriteBean(buf, deploy);
		WriteInt(buf, operateType);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		boxerIndex=ReadInt(buf);
		seed=ReadLong(buf);
		round=ReadInt(buf);
		durationRoundTime=ReadInt(buf);
		deploy=(Deploy)ReadBean(buf, "Deploy");
		operateType=ReadInt(buf);
		return true;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("boxerIndex:"+boxerIndex+",");
		sb.Append("seed:"+seed+",");
		sb.Append("round:"+round+",");
		sb.Append("durationRoundTime:"+durationRoundTime+",");
		if (deploy!=null) {
			sb.Append("deploy:"+deploy.ToString()+",");
		}
		sb.Append("operateType:"+operateType+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public int BoxerIndex {
		get {return boxerIndex;}
		set {boxerIndex=value;}
	}
	
	public long Seed {
		get {return seed;}
		set {seed=value;}
	}
	
	public int Round {
		get {return round;}
		set {round=value;}
	}
	
	public int DurationRoundTime {
		get {return durationRoundTime;}
		set {durationRoundTime=value;}
	}
	
	public Deploy Deploy {
		get {return deploy;}
		set {deploy=value;}
	}
	
	public int OperateType {
		get {return operateType;}
		set {operateType=value;}
	}
}
/// <summary>
/// The lists are created empty at construction and ReadBuff appends to them, so each instance
/// should be read only once.
/// </summary>
public class RecordingInfo : Selrifen.NetWorker.Bean {
	long fightId;
	ResBoxerInfoMessage boxerInfo;
	List<ResRoundInfoMessage> roundInfos=new List<ResRoundInfoMessage>();
	List<OperateInfo> operateInfos=new List<OperateInfo>();
	ResultInfo resultInfo;

	public RecordingInfo() {}
	/// <summary>
	/// The order on the wire is: id, boxer info message, round count and rounds, operation count
	/// and operations, then result. Both counts are cast to short, so each must stay at or below
	/// 32767 for ReadBuff to see the same number.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteId(buf, fightId);
		WriteBean(buf, boxerInfo);
		WriteShort(buf, (short)roundInfos.Count);
		for (int i=0;i<roundInfos.Count;i++) {
			WriteBean(buf, roundInfos[i]);
		}
		WriteShort(buf, (short)operateInfos.Count);
		for (int i=0;i<operateInfos.Count;i++) {
			WriteBean(buf, operateInfos[i]);
		}
		WriteBean(buf, resultInfo);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightId=ReadId(buf);
		// Messages are nested here as beans, read by their class name and cast back to the message
		// type.
		boxerInfo=(ResBoxerInfoMessage)ReadBean(buf, "ResBoxerInfoMessage");
		int countroundInfos=ReadShort(buf);
		for (int i=0;i<countroundInfos;i++) {
			roundInfos.Add((ResRoundInfoMessage)ReadBean(buf, "ResRoundInfoMessage"));
		}
		int countoperateInfos=ReadShort(buf);
		for (int i=0;i<countoperateInfos;i++) {
			operateInfos.Add((OperateInfo)ReadBean(buf, "OperateInfo"));
		}
		resultInfo=(ResultInfo)ReadBean(buf, "ResultInfo");
		return true;
	}
	
	/// <summary>
	/// Empty lists print as roundInfos:{} and operateInfos:{} because the comma check finds the
	/// opening brace. A null boxerInfo or resultInfo is left out.
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("fightId:"+fightId+",");
		if (boxerInfo!=null) {
			sb.Append("boxerInfo:"+boxerInfo.ToString()+",");
		}
		sb.Append("roundInfos:{");
		for (int i=0;i<roundInfos.Count;i++) {
			sb.Append(roundInfos[i].ToString()).Append(",");
		}
		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("},");
		sb.Append("operateInfos:{");
		for (int i=0;i<operateInfos.Count;i++) {
			sb.Append(operateInfos[i].ToString()).Append(",");
		}
		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("},");
		if (resultInfo!=null) {
			sb.Append("resultInfo:"+resultInfo.ToString()+",");
		}

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public long FightId {
		get {return fightId;}
		set {fightId=value;}
	}
	
	public ResBoxerInfoMessage BoxerInfo {
		get {return boxerInfo;}
		set {boxerInfo=value;}
	}
	
	public List<ResRoundInfoMessage> RoundInfos {
		get {return roundInfos;}
		set {roundInfos=value;}
	}
	
	public List<OperateInfo> OperateInfos {
		get {return operateInfos;}
		set {operateInfos=value;}
	}
	
	public ResultInfo ResultInfo {
		get {return resultInfo;}
		set {resultInfo=value;}
	}
}
/// <summary>
/// Both fields are ints, written reason then vectory. ResFightResultMessage instead writes vectory
/// first and as a long, so the two layouts differ.
/// </summary>
public class ResultInfo : Selrifen.NetWorker.Bean {
	int reason;
	int vectory;

	public ResultInfo() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, reason);
		WriteInt(buf, vectory);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		reason=ReadInt(buf);
		vectory=ReadInt(buf);
		return true;
	}
	
	/// <summary>
	/// For reason 2 and vectory 1 this gives [reason:2,vectory:1].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("reason:"+reason+",");
		sb.Append("vectory:"+vectory+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	public int Reason {
		get {return reason;}
		set {reason=value;}
	}
	
	public int Vectory {
		get {return vectory;}
		set {vectory=value;}
	}
}
