/*
 * Hands the received ResVitalityChangeMessage to the pve system's OnChangeStaminaResult; any other
 * message type makes the cast throw.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResVitalityChangeHandler : Handler
{
	public ResVitalityChangeHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResVitalityChangeMessage)message;
		GameCenter.pveSystem.OnChangeStaminaResult(msg);
	}
}
