/*
 * A heartbeat reply carrying one int, which ReadBuff fills and Time exposes. ResHeartHandler
 * passes the whole message on to the heart system.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ResHeartMessage : Message {
	// 服务器当前时间
	private int time;
	
	public ResHeartMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, time);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		// The value is held as an int, so whatever unit the server uses must fit in int range.
		time = ReadInt(buf);
		return true;
	}

	// 服务器当前时间
	public int Time { get{return time;} set{time = value;} }
	public override int GetId ()
	{
		return 100101;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		sb.Append("time:"+time+",");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
