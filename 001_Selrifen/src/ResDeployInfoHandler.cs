/*
 * Passes a ResDeployInfoMessage to battleSystem.收到部署记录, then writes a fixed debug line and the
 * message id with the current tick count.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 部署信息
/// </summary>
public class ResDeployInfoHandler:Handler{
    public override void Action(){
        ResDeployInfoMessage resPkg=(ResDeployInfoMessage)message;
		GameCenter.battleSystem.收到部署记录(resPkg);
        GameCenter.battleSystem.State.Logdebug("部署信息");
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"  ===   ",
			DateTime.Now.Ticks);
    }
}
