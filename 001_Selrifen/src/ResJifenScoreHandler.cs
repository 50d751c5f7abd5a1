/*
 * Casts the received message to ResJifenScoreMessage and forwards it whole to
 * pvpSystem.onResJifenScoreHandler. A message of another type makes the cast throw.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 返回积分.
/// </summary>
public class ResJifenScoreHandler:Selrifen.NetWorker.Handler{
	
	public ResJifenScoreHandler():base(){
	}
	
	public override void Action(){
		ResJifenScoreMessage resJifenScoreMessage = (ResJifenScoreMessage)message;
        GameCenter.pvpSystem.onResJifenScoreHandler(resJifenScoreMessage);
	}

}
