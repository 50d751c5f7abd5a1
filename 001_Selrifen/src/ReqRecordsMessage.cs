/*
 * Requests the records of one category, sent as a single int set through RecordType.
 * ResRecordsMessage has the same recordType field, followed by a list of RecordInfo beans.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ReqRecordsMessage : Message {
	// 记录分类
	private int recordType;
	
	public ReqRecordsMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, recordType);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		recordType = ReadInt(buf);
		return true;
	}

	// 记录分类
	public int RecordType { get{return recordType;} set{recordType = value;} }
	public override int GetId ()
	{
		return 124201;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		sb.Append("recordType:"+recordType+",");
		// With recordType 5, the trailing comma is removed and the text is [recordType:5].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
