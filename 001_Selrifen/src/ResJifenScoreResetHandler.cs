/*
 * Copies Score and MaxGrade from ResJifenScoreResetMessage into the player data, then broadcasts
 * UIPVPJiFenRefresh so listeners read the new values.
 */
using Selrifen.NetWorker;
using UnityEngine;
/// <summary>
/// 积分赛重置.
/// </summary>
public class ResJifenScoreResetHandler:Selrifen.NetWorker.Handler{
	
	public ResJifenScoreResetHandler():base(){
	}
	
	public override void Action(){
		ResJifenScoreResetMessage resJifenScoreResetMessage = (ResJifenScoreResetMessage)message;
        // The long Score is narrowed to int, so values beyond int range do not carry over
        // unchanged.
        Player.PlayerData.PVP_DanIntegral = (int)resJifenScoreResetMessage.Score;
        Player.PlayerData.PVP_DanBest = resJifenScoreResetMessage.MaxGrade;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIPVPJiFenRefresh);
	}

}
