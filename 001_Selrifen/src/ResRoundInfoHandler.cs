/*
 * Passes a ResRoundInfoMessage to battleSystem.InitDeployInfo, then logs the server seed and the
 * message id, using DateTime.Now itself rather than its ticks.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 回合信息
/// </summary>
public class ResRoundInfoHandler:Handler{
    public override void Action(){
        ResRoundInfoMessage resPkg=(ResRoundInfoMessage)message;
		GameCenter.battleSystem.InitDeployInfo(resPkg);
		GameCenter.battleSystem.State.Logdebug("回合信息  =====   服务器同步的种子   ====  ", resPkg.Seed);
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"  ===   ",
			DateTime.Now);
    }
}
