/*
 * Hands the received ResTaskInfoMessage to the task system's SetTaskInfo; any other message type
 * makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResTaskInfoHandler : Handler
{
	public ResTaskInfoHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResTaskInfoMessage)message;
		GameCenter.taskSystem.SetTaskInfo(msg);
	}
}
