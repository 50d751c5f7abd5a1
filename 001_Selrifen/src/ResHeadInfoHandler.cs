/*
 * Handles the head list: casts the message to ResHeadInfoMessage, stores HeadId as the player's
 * current head, then activates each listed HeadInfo through the head system.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 头像信息.
/// </summary>
public class ResHeadInfoHandler:Selrifen.NetWorker.Handler{
	
	public ResHeadInfoHandler():base(){
	}
	
	public override void Action(){
		ResHeadInfoMessage resHeadInfoMessage = (ResHeadInfoMessage)message;
        Player.PlayerData.Head = resHeadInfoMessage.HeadId;
        for(int i = 0; i < resHeadInfoMessage.Heads.Count; i ++)
            GameCenter.headSystem.SetActivationHead(resHeadInfoMessage.Heads[i]);
	}

}
