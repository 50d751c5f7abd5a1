/*
 * Forwards the recharge response to shopSystem.ResBuyProductOrder.
 */
using Selrifen.NetWorker;

/* 返回充值进度变化业务数据 */
public class ResRechargeHandler : Handler {
	public ResRechargeHandler() {
	}
	
	public override void Action() {
		ResRechargeMessage resRechargeMsg = (ResRechargeMessage) this.message;
		GameCenter.shopSystem.ResBuyProductOrder(resRechargeMsg);
	}
}
