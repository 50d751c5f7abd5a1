/*
 * Hands the received ResVitalityBalloonMessage to the pve system's OnReqBalloon; any other message
 * type makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResVitalityBalloonHandler : Handler
{
	public ResVitalityBalloonHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResVitalityBalloonMessage)message;
		GameCenter.pveSystem.OnReqBalloon(msg);
	}
}
