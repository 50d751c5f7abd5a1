/*
 * Restores the battle stage on reconnect from a ResFightStepMessage, marks the player as in a
 * fight, and then adjusts timers or state according to the stage.
 */
using Selrifen.NetWorker;

/// <summary>
/// 战斗阶段
/// </summary>
public class ResFightStepHandler:Handler{
    public override void Action(){
        ResFightStepMessage resPkg=(ResFightStepMessage)message;
		GameCenter.battleSystem.State.当前阶段 = (游戏阶段)resPkg.FightStep;
        GameCenter.battleSystem.State.Logdebug("战斗重连 阶段  ===   ", GameCenter.battleSystem.State.当前阶段);
        GameCenter.battleSystem.State.Logdebug("战斗重连 阶段是否操作完成  ===   ", resPkg.StepFinished);
        GameCenter.battleSystem.State.Logdebug("战斗重连 阶段经过时间  ===   ", resPkg.DurationTime);
		Player.是否在战斗中 = true;
		switch ((游戏阶段)resPkg.FightStep) {
			case 游戏阶段.换牌阶段:
				if (resPkg.StepFinished == 0) {
					// The remaining change time counts down from 30 seconds: DurationTime 12500
					// gives 30 - 12.5 = 17.5.
					GameCenter.battleSystem.State.换牌剩余时间 = 30 - resPkg.DurationTime / 1000f;
				}
				break;
			case 游戏阶段.对垒动画阶段:
				// The stage set above is overwritten with 对垒结束阶段 before the ReqPlayFinishMessage
				// is sent.
				GameCenter.battleSystem.State.当前阶段 = 游戏阶段.对垒结束阶段;
				ReqPlayFinishMessage reqPkg = new ReqPlayFinishMessage();
				Networker.Instance.SendMessage(reqPkg, reqPkg.GetId());
				break;
			case 游戏阶段.部署阶段:
				GameCenter.battleSystem.StartDeploy();
				if (resPkg.StepFinished == 0) {
					// Runs after StartDeploy, so the elapsed seconds are taken off whatever value
					// that call leaves in 部署剩余时间.
					GameCenter.battleSystem.State.部署剩余时间 -= resPkg.DurationTime / 1000f;
				} else {
					GameCenter.battleSystem.State.当前阶段 = 游戏阶段.己方结束部署等待对手阶段;
				}
				break;
		}
    }

}
