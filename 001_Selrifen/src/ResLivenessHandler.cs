/*
 * Hands the received ResLivenessMessage to the task system's LivenessInfoRefresh; any other
 * message type makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResLivenessHandler : Handler
{
	public ResLivenessHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResLivenessMessage)message;
		GameCenter.taskSystem.LivenessInfoRefresh(msg);
	}
}
