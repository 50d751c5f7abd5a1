/*
 * Stores the recharge list in shopSystem, then copies the diamond total and the money total from
 * the message into Player.玩家数据.
 */
using Selrifen.NetWorker;

/* 返回玩家充值内容列表 */
public class ResRechargesHandler : Handler {
	public ResRechargesHandler() {
	}
	
	public override void Action() {
		ResRechargesMessage resRechargesMsg = (ResRechargesMessage)this.message;
		GameCenter.shopSystem.SetRechargeInfo(resRechargesMsg.Recharges);
		Player.玩家数据.充值钻石 = resRechargesMsg.RechargeDiamond;
		Player.玩家数据.付费金额 = resRechargesMsg.RechargeMoney;
	}
}
