using Selrifen.NetWorker;

/// <summary>
/// 匹配成功
/// </summary>
public class ResMatchHandler : Handler {

	public override void Action()
	{
		ResMatchMessage realmsg = (ResMatchMessage)message;
		GameCenter.pvpSystem.onResMatchHandler(realmsg);
	}
}
