/*
 * Forwards a ResDeployedMessage to battleSystem.OnResDeploye without logging anything.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 对方部署信息
/// </summary>
public class ResDeployedHandler:Handler{
    public override void Action(){
        ResDeployedMessage resPkg=(ResDeployedMessage)message;
		GameCenter.battleSystem.OnResDeploye(resPkg);
    }
}
