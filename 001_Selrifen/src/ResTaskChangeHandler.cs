/*
 * Hands the received ResTaskChangeMessage to the task system's TaskChange; any other message type
 * makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResTaskChangeHandler : Handler
{
	public ResTaskChangeHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResTaskChangeMessage)message;
		GameCenter.taskSystem.TaskChange(msg);
	}
}
