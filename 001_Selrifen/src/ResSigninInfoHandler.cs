/*
 * Hands the received ResSigninInfoMessage to the sign system's GetSignInfo; any other message type
 * makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResSigninInfoHandler : Handler
{
	public ResSigninInfoHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResSigninInfoMessage)message;
		GameCenter.signSystem.GetSignInfo(msg);
	}
}
