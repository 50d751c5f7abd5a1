/*
 * Hands the received ResDeleteTaskMessage to the task system's DeleteTask; any other message type
 * makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResDeleteTaskHandler : Handler
{
	public ResDeleteTaskHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResDeleteTaskMessage)message;
		GameCenter.taskSystem.DeleteTask(msg);
	}
}
