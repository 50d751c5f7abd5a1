/*
 * Handles an added head: casts the received message to ResAddHeadMessage and hands its HeadInfo to
 * the head system's SetActivationHead.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 新增头像.
/// </summary>
public class ResAddHeadHandler:Selrifen.NetWorker.Handler{
	
	public ResAddHeadHandler():base(){
	}
	
	public override void Action(){
		ResAddHeadMessage resAddHeadMessage = (ResAddHeadMessage)message;
        GameCenter.headSystem.SetActivationHead(resAddHeadMessage.Head);
	}

}
