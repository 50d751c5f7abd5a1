/*
 * Copies the received WinTimes into Player.PlayerData.YuLeWinTime, then broadcasts two UI refresh
 * events through the EventManager singleton.
 */
using UnityEngine;
using Selrifen.NetWorker;

public class ResYuleWinTimesHandler: Handler {

	public ResYuleWinTimesHandler() 
	{

	}

	public override void Action() {
		ResYuleWinTimesMessage msg = (ResYuleWinTimesMessage)message;
        // The value is stored before the broadcasts, so any listener that reads YuLeWinTime sees
        // the new count.
        Player.PlayerData.YuLeWinTime = msg.WinTimes;
		Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPYuLeRefresh);
		Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPRefresh);
	}
}
