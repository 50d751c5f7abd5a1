/*
 * Passes a ResFightResultMessage to battleSystem.FightResult, then logs a fixed label and the
 * message id with the current tick count.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 战斗结果
/// </summary>
public class ResFightResultHandler:Handler{
    public override void Action(){
        ResFightResultMessage resPkg=(ResFightResultMessage)message;
		GameCenter.battleSystem.FightResult(resPkg);
        GameCenter.battleSystem.State.Logdebug("战斗结果信息");
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"  ===   ",
			DateTime.Now.Ticks);
    }
}
