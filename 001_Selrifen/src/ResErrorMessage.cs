/*
 * Carries one int error reason. ResErrorHandler reads Reason and maps the values it knows to
 * dialogs.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ResErrorMessage : Message {
	// 原因 常量GameErrorReason
	private int reason;
	
	public ResErrorMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, reason);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		reason = ReadInt(buf);
		return true;
	}

	// 原因 常量GameErrorReason
	public int Reason { get{return reason;} set{reason = value;} }
	public override int GetId ()
	{
		return 100102;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		// Reason 10000 prints as [reason:10000] once the trailing comma is removed.
		sb.Append("reason:"+reason+",");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
