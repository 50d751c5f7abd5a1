/*
 * Message classes that each carry a few fields of a fight's state, such as seeds, steps, hit
 * points and round data, between ByteBuffer and object form. Every class writes its fields in
 * WriteBuff and reads them back in ReadBuff in exactly the same order and width, returns a fixed
 * integer from GetId and null from GetQueue, and builds a bracketed text dump in ToString. Reader
 * and writer share nothing but the instance fields. A buffer can therefore only be read by a class
 * that uses the identical field sequence it was written with.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ResFightResultMessage : Selrifen.NetWorker.Message {
	long vectory;
	int reason;
	int hp1;
	int hp2;

	public ResFightResultMessage() {}
	/// <summary>
	/// Writes long, int, int, int, and ReadBuff reads the same sequence. Reordering a field or
	/// changing its width in one method without the other misaligns every field after it.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteLong(buf, vectory);
		WriteInt(buf, reason);
		WriteInt(buf, hp1);
		WriteInt(buf, hp2);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		vectory=ReadLong(buf);
		reason=ReadInt(buf);
		hp1=ReadInt(buf);
		hp2=ReadInt(buf);
		return true;
	}
	
	public long Vectory {
		get {return vectory;}
		set {vectory=value;}
	}
	
	public int Reason {
		get {return reason;}
		set {reason=value;}
	}
	
	public int Hp1 {
		get {return hp1;}
		set {hp1=value;}
	}
	
	public int Hp2 {
		get {return hp2;}
		set {hp2=value;}
	}
	
	public override int GetId() {
		return 105104;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	/// <summary>
	/// Each field is appended with a trailing comma and the last comma is then dropped. For
	/// example, vectory 1, reason 0, hp1 50 and hp2 0 give [vectory:1,reason:0,hp1:50,hp2:0].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("vectory:"+vectory+",");
		sb.Append("reason:"+reason+",");
		sb.Append("hp1:"+hp1+",");
		sb.Append("hp2:"+hp2+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
public class ResFightStepMessage : Selrifen.NetWorker.Message {
	int fightStep;
	long durationTime;
	int stepFinished;

	public ResFightStepMessage() {}
	/// <summary>
	/// The long sits between two ints on the wire, so ReadBuff must read int, long, int in that
	/// order.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, fightStep);
		WriteLong(buf, durationTime);
		WriteInt(buf, stepFinished);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		fightStep=ReadInt(buf);
		durationTime=ReadLong(buf);
		stepFinished=ReadInt(buf);
		return true;
	}
	
	public int FightStep {
		get {return fightStep;}
		set {fightStep=value;}
	}
	
	public long DurationTime {
		get {return durationTime;}
		set {durationTime=value;}
	}
	
	public int StepFinished {
		get {return stepFinished;}
		set {stepFinished=value;}
	}
	
	public override int GetId() {
		return 105108;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("fightStep:"+fightStep+",");
		sb.Append("durationTime:"+durationTime+",");
		sb.Append("stepFinished:"+stepFinished+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
/// <summary>
/// Carries no fields: WriteBuff and ReadBuff leave the buffer untouched and return true.
/// </summary>
public class ResReconnectFightMessage : Selrifen.NetWorker.Message {

	public ResReconnectFightMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		return true;
	}
	
	public override int GetId() {
		return 105109;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	/// <summary>
	/// With no fields the builder holds only "[", so the comma check finds '[' and removes nothing.
	/// The result is always "[]".
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
/// <summary>
/// Both lists start empty rather than null, so WriteBuff and ToString can take their Count even on
/// a freshly constructed instance.
/// </summary>
public class ResRoundInfoMessage : Selrifen.NetWorker.Message {
	List<BaseFighter> fighters=new List<BaseFighter>();
	BoxerRoundInfo boxer1;
	BoxerRoundInfo boxer2;
	int fightStep;
	long seed;
	int round;
	int index;
	List<int> areas=new List<int>();

	public ResRoundInfoMessage() {}
	/// <summary>
	/// Each list is preceded by its count cast to short, which keeps only the low 16 bits. A list
	/// must hold at most 32767 items for ReadBuff to see the same count; 70000 items, for example,
	/// would be written as 4464.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf) {
		WriteShort(buf, (short)fighters.Count);
		for (int i=0;i<fighters.Count;i++) {
			WriteBean(buf, fighters[i]);
		}
		WriteBean(buf, boxer1);
		WriteBean(buf, boxer2);
		WriteInt(buf, fightStep);
		WriteLong(buf, seed);
		WriteInt(buf, round);
		WriteInt(buf, index);
		WriteShort(buf, (short)areas.Count);
		for (int i=0;i<areas.Count;i++) {
			WriteInt(buf, areas[i]);
		}
		return true;
	}
	
	/// <summary>
	/// ReadBuff appends to the existing lists instead of replacing them, so it expects a fresh
	/// instance. Reading into a filled one keeps the old items ahead of the new.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf) {
		int countfighters=ReadShort(buf);
		for (int i=0;i<countfighters;i++) {
			fighters.Add((BaseFighter)ReadBean(buf, "BaseFighter"));
		}
		// Both boxers are read with the same type name and cast to BoxerRoundInfo. The cast throws
		// InvalidCastException if ReadBean returns a non-null object of another type.
		boxer1=(BoxerRoundInfo)ReadBean(buf, "BoxerRoundInfo");
		boxer2=(BoxerRoundInfo)ReadBean(buf, "BoxerRoundInfo");
		fightStep=ReadInt(buf);
		seed=ReadLong(buf);
		round=ReadInt(buf);
		index=ReadInt(buf);
		int countareas=ReadShort(buf);
		for (int i=0;i<countareas;i++) {
			areas.Add(ReadInt(buf));
		}
		return true;
	}
	
	public List<BaseFighter> Fighters {
		get {return fighters;}
		set {fighters=value;}
	}
	
	public BoxerRoundInfo Boxer1 {
		get {return boxer1;}
		set {boxer1=value;}
	}
	
	public BoxerRoundInfo Boxer2 {
		get {return boxer2;}
		set {boxer2=value;}
	}
	
	public int FightStep {
		get {return fightStep;}
		set {fightStep=value;}
	}
	
	public long Seed {
		get {return seed;}
		set {seed=value;}
	}
	
	public int Round {
		get {return round;}
		set {round=value;}
	}
	
	public int Index {
		get {return index;}
		set {index=value;}
	}
	
	public List<int> Areas {
		get {return areas;}
		set {areas=value;}
	}
	
	public override int GetId() {
		return 105103;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	/// <summary>
	/// Lists are wrapped in braces, and an empty list leaves '{' as the last character, so nothing
	/// is removed. With no fighters, both boxers null and areas 3 and 5, the dump starts
	/// [fighters:{},fightStep: and ends areas:{3,5}].
	/// </summary>
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("fighters:{");
		for (int i=0;i<fighters.Count;i++) {
			sb.Append(fighters[i].ToString()).Append(",");
		}
		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("},");
		if (boxer1!=null) {
			sb.Append("boxer1:"+boxer1.ToString()+",");
		}
		if (boxer2!=null) {
			sb.Append("boxer2:"+boxer2.ToString()+",");
		}
		sb.Append("fightStep:"+fightStep+",");
		sb.Append("seed:"+seed+",");
		sb.Append("round:"+round+",");
		sb.Append("index:"+index+",");
		sb.Append("areas:{");
		for (int i=0;i<areas.Count;i++) {
			sb.Append(areas[i]).Append(",");
		}
		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("},");

		// This final check strips the comma after the areas block, so the closing bracket follows
		// the brace directly.
		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
/// <summary>
/// Carries a single long seed, the same layout as ResStartRoundMessage; only the value GetId
/// returns sets the two apart.
/// </summary>
public class ResStartChangeMessage : Selrifen.NetWorker.Message {
	long seed;

	public ResStartChangeMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteLong(buf, seed);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		seed=ReadLong(buf);
		return true;
	}
	
	public long Seed {
		get {return seed;}
		set {seed=value;}
	}
	
	public override int GetId() {
		return 105111;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("seed:"+seed+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
/// <summary>
/// Has no fields on the wire, like ResReconnectFightMessage, and its ToString also yields "[]".
/// </summary>
public class ResStartDeployMessage : Selrifen.NetWorker.Message {

	public ResStartDeployMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		return true;
	}
	
	public override int GetId() {
		return 105106;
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
public class ResStartRoundMessage : Selrifen.NetWorker.Message {
	long seed;

	public ResStartRoundMessage() {}
	public override bool WriteBuff(ByteBuffer buf) {
		WriteLong(buf, seed);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		seed=ReadLong(buf);
		return true;
	}
	
	public long Seed {
		get {return seed;}
		set {seed=value;}
	}
	
	public override int GetId() {
		return 105110;
	}
	
	public override string GetQueue () {
		return null;
	}
	
	public override string ToString() {
		StringBuilder sb=new StringBuilder("[");
		sb.Append("seed:"+seed+",");

		if (sb[sb.Length-1]==',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
