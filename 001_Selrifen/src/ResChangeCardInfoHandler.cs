/*
 * Handles a ResChangeCardInfoMessage by forwarding it to battleSystem.OnChangeCardInfo, then
 * logging the message id with DateTime.Now.Ticks.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 双方替换的卡牌
/// </summary>
public class ResChangeCardInfoHandler:Handler{
    public override void Action(){
        ResChangeCardInfoMessage resPkg=(ResChangeCardInfoMessage)message;
        GameCenter.battleSystem.OnChangeCardInfo(resPkg);
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"  ===   ",
			DateTime.Now.Ticks);
    }
}
