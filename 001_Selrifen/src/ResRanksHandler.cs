/*
 * Passes the decoded ranks response to rankListSystem.RefreshRank.
 */
using Selrifen.NetWorker;

/* 返回排行榜维护者消息 */
public class ResRanksHandler : Handler {
	public ResRanksHandler() {
	}
	
	public override void Action() {
		ResRanksMessage resRanksMsg = (ResRanksMessage)this.message;
		GameCenter.rankListSystem.RefreshRank(resRanksMsg);
	}
}
