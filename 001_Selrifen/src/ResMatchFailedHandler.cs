using Selrifen.NetWorker;

/// <summary>
/// 匹配失败
/// </summary>
public class ResMatchFailedHandler : Handler {

	public override void Action()
	{
		ResMatchFailedMessage realmsg = (ResMatchFailedMessage)message;
		GameCenter.pvpSystem.onResMatchFailedHandler(realmsg);
	}
}
