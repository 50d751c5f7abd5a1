/*
 * Carries a list of int choices as a request message. WriteBuff emits a short count and then each
 * int, ReadBuff reverses that into the choose list, and GetId supplies a fixed message id.
 * ToString renders the list as [choose:{...}] for logging.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ReqDealSignMessage : Selrifen.NetWorker.Message
{
	private List<int> choose = new List<int>();
	public ReqDealSignMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		// Count is cast to short, so choose must stay within 32767 entries for the reader to see
		// the same length.
		WriteShort (buf,(short)choose.Count);
		for (int i = 0; i < choose.Count; i++) {
			WriteInt (buf, choose[i]);
		}
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		short choose_length = ReadShort (buf);
         for (int i = 0; i < choose_length; i++) {
         	// Appends to the existing list without clearing it, so a fresh instance is expected
         	// for each read.
         	choose.Add(ReadInt (buf));
         }
		return true;
	}
	public List<int> Choose {
		set { choose = value;}
		get {return choose;}
	} 
	public override int GetId ()
	{
		return 109201;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
         sb.Append("choose:{");
         for (int i = 0; i < choose.Count; i++) {
			sb.Append(choose[i]).Append(",");
		}
			if (sb[sb.Length-1] == ','){
				sb.Remove(sb.Length-1, 1);
			}
		sb.Append("},");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
