/*
 * Hands the received ResTaskRewardMessage to the task system's TaskRewardMessage; any other
 * message type makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResTaskRewardHandler : Handler
{
	public ResTaskRewardHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResTaskRewardMessage)message;
		GameCenter.taskSystem.TaskRewardMessage(msg);
	}
}
