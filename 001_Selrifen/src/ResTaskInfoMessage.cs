/*
 * Server message with a list of TaskInfo beans and an int taskRace, plus a fixed id.
 * ResTaskInfoHandler hands it to the task system's SetTaskInfo.
 */
using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

public class ResTaskInfoMessage : Selrifen.NetWorker.Message
{
	private int taskRace;
	private List<TaskInfo> tasks = new List<TaskInfo>();
	public ResTaskInfoMessage ()
	{
	}
	public override bool WriteBuff (ByteBuffer buf)
	{
		// The list goes first and taskRace after it, the reverse of the field order, and ReadBuff
		// must mirror that. The short count limits the list to 32767 entries.
		WriteShort (buf,(short)tasks.Count);
		for (int i = 0; i < tasks.Count; i++) {
			WriteBean (buf, tasks[i]);
		}
		WriteInt (buf,taskRace);
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		short tasks_length = ReadShort (buf);
         for (int i = 0; i < tasks_length; i++) {
         	// Appends to the list, so a reused instance would keep earlier tasks.
         	tasks.Add((TaskInfo)ReadBean(buf,"TaskInfo"));
         }
		taskRace = ReadInt (buf);
		return true;
	}
	public List<TaskInfo> Tasks {
		set { tasks = value;}
		get {return tasks;}
	} 
	public int TaskRace {
		set { taskRace = value;}
		get {return taskRace;}
	} 
	public override int GetId ()
	{
		return 107101;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
         sb.Append("tasks:{");
         for (int i = 0; i < tasks.Count; i++) {
			sb.Append(tasks[i].ToString()).Append(",");
		}
			// Two tasks render as tasks:{[..],[..]}, followed by taskRace:N inside the outer
			// brackets.
			if (sb[sb.Length-1] == ','){
				sb.Remove(sb.Length-1, 1);
			}
		sb.Append("},");
		sb.Append("taskRace:" + taskRace + ",");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
