using Selrifen.NetWorker;

/// <summary>
/// 魔盒数据
/// </summary>
public class ResMoheWinTimesHandler : Handler {

	public override void Action()
	{
		ResMoheWinTimesMessage realmsg = (ResMoheWinTimesMessage)message;
		GameCenter.magicBoxSystem.onResMoheWinTimesHandler(realmsg);
	}
}
