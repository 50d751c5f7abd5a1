/*
 * Handles a ResBoxerInfoMessage by passing it to battleSystem.InitPlayerInfo, then logging its
 * message id with the current tick count.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 战圣信息
/// </summary>
public class ResBoxerInfoHandler:Handler{
    public override void Action(){
        ResBoxerInfoMessage resPkg=(ResBoxerInfoMessage)message;
		GameCenter.battleSystem.InitPlayerInfo(resPkg);
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"  ===   ",
			DateTime.Now.Ticks);
    }
}
