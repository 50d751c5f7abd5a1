/*
 * A record reply: a record category as an int, then a list of RecordInfo beans preceded by a
 * 16-bit count. WriteBuff and ReadBuff mirror each other field for field, and ReqRecordsMessage
 * sends the same category field in its request.
 */
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResRecordsMessage : Message {
	// 记录分类
	private int recordType;
	// 记录详细Id对应的数值
	private List<RecordInfo> records = new List<RecordInfo>();
	
	public ResRecordsMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, recordType);
		// The count is written as a short ahead of the beans so that ReadBuff knows how many to
		// read. The list must stay within short range.
		WriteShort(buf,(short)records.Count);
		for (int i = 0; i < records.Count; ++i) {
			WriteBean(buf, records[i]);
		}
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		recordType = ReadInt(buf);
		// ReadShort gives the number of beans that follow. Each bean is read via ReadBean by the
		// RecordInfo type name and appended to the list; a count of zero adds nothing.
		int length_records = ReadShort(buf);
		for (int i = 0; i < length_records; ++i) {
			records.Add((RecordInfo)ReadBean(buf, typeof(RecordInfo).Name));
		}
		return true;
	}

	// 记录分类
	public int RecordType { get{return recordType;} set{recordType = value;} }
	// 记录详细Id对应的数值
	public List<RecordInfo> Records { get{return records;} set{records = value;} }
	public override int GetId ()
	{
		return 124101;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		sb.Append("recordType:"+recordType+",");
		sb.Append("records:{");
		for (int i = 0; i < records.Count; ++i) {
			sb.Append(records[i].ToString()).Append(",");
		}
		if (sb[sb.Length-1] == ',') {
			sb.Remove(sb.Length-1,1);
		}
		// The comma after the closing brace is removed by the next check because records is the
		// last field. With no records the result is [recordType:1,records:{}].
		sb.Append("},");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
