/*
 * Casts the received message to ResBuyVitalityMessage and broadcasts its int Result on the
 * UIBuyVitality event.
 */
using System;
using Selrifen.NetWorker;

	/// <summary>
	/// 服务器消息机制
	/// </summary>
public class ResBuyVitalityHandler : Handler
{
	public ResBuyVitalityHandler ()
	{		
		
	}
	public override void Action(){
		var msg = (ResBuyVitalityMessage)message;
     	Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIBuyVitality,msg.Result);
	
 	}
}
