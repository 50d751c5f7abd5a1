/*
 * Server message wrapping one TaskInfo bean, written with WriteBean and read with ReadBean using
 * the TaskInfo type name, plus a fixed id. ResTaskChangeHandler passes it on to the task system.
 */
using System;
using Selrifen.NetWorker;

public class ResTaskChangeMessage : Selrifen.NetWorker.Message
{
	private TaskInfo task;
	public ResTaskChangeMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteBean (buf,task);
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		task = (TaskInfo)ReadBean (buf, "TaskInfo");
		return true;
	}
	public TaskInfo Task {
		set { task = value;}
		get {return task;}
	} 
	public override int GetId ()
	{
		return 107102;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		// A null task is left out, giving [].
		if(task != null){
			sb.Append("task:" + task.ToString() + ",");
		}
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
