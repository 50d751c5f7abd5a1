/*
 * Request message with no body: WriteBuff and ReadBuff touch nothing in the buffer and return
 * true, so only the id from GetId tells it apart. ToString yields [].
 */
using System;
using Selrifen.NetWorker;

public class ReqLivenessMessage : Selrifen.NetWorker.Message
{
	public ReqLivenessMessage ()
	{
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
		return 107202;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
