/*
 * Only when Result is 0 does this store HeadId as the player's head and then broadcast
 * UIChangeHead with that id, so listeners see the stored value. Any other result changes nothing.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 修改头像结果.
/// </summary>
public class ResSetHeadResultHandler:Selrifen.NetWorker.Handler{
	
	public ResSetHeadResultHandler():base(){
	}
	
	public override void Action(){
		ResSetHeadResultMessage resSetHeadResultMessage = (ResSetHeadResultMessage)message;
        if (resSetHeadResultMessage.Result == 0)
        {
            Player.PlayerData.Head = resSetHeadResultMessage.HeadId;
            Singleton<EventManager>.Instance.Broadcast<int>(UIEventDefine.UIChangeHead, resSetHeadResultMessage.HeadId);
        }   
	}

}
