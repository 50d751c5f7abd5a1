/*
 * Handles the cancel-match PvP response by casting the stored message to ResCancelMatchPvpMessage.
 */
using Selrifen.NetWorker;

/* 返回取消匹配pvp */
public class ResCancelMatchPvpHandler : Handler {
	public ResCancelMatchPvpHandler() {
	}
	
	public override void Action() {
		ResCancelMatchPvpMessage resMsg = (ResCancelMatchPvpMessage)this.message;
	}
}
