/*
 * Handles a head removal: casts the message to ResDelHeadMessage and passes its HeadId to the head
 * system's SetUndoActivationHead.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 删除头像.
/// </summary>
public class ResDelHeadHandler:Selrifen.NetWorker.Handler{
	
	public ResDelHeadHandler():base(){
	}
	
	public override void Action(){
		ResDelHeadMessage resDelHeadMessage = (ResDelHeadMessage)message;
        GameCenter.headSystem.SetUndoActivationHead(resDelHeadMessage.HeadId);
	}

}
