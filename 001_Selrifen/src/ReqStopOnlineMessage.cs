/*
 * A stop-online request with no body. WriteBuff and ReadBuff do nothing and return true, and
 * ToString returns "[]"; GetId alone identifies it.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ReqStopOnlineMessage : Message {
	
	public ReqStopOnlineMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		return true;
	}

	public override int GetId ()
	{
		return 100203;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
