/*
 * On a ResStartDeployMessage, calls battleSystem.StartDeploy, then logs a fixed label and the
 * message id with the tick count.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 开始部署
/// </summary>
public class ResStartDeployHandler:Handler{
    public override void Action(){
        ResStartDeployMessage resPkg=(ResStartDeployMessage)message;
        GameCenter.battleSystem.StartDeploy();
        GameCenter.battleSystem.State.Logdebug("开始部署");
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"  ===   ",
			DateTime.Now.Ticks);
    }
}
