/*
 * Request carrying a single int taskId. WriteBuff writes it, ReadBuff reads it back, and GetId
 * gives the fixed message id.
 */
using System;
using Selrifen.NetWorker;

public class ReqTaskRewardMessage : Selrifen.NetWorker.Message
{
	private int taskId;
	public ReqTaskRewardMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf,taskId);
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		taskId = ReadInt (buf);
		return true;
	}
	public int TaskId {
		set { taskId = value;}
		get {return taskId;}
	} 
	public override int GetId ()
	{
		return 107201;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("taskId:" + taskId + ",");
		// Trims the comma after taskId, so taskId 8 prints as [taskId:8].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
