using Selrifen.NetWorker;

/// <summary>
/// 周赛连胜次数
/// </summary>
public class ResZhousaiWinTimesHandler : Handler {

	public override void Action()
	{
		ResZhousaiWinTimesMessage realmsg = (ResZhousaiWinTimesMessage)message;
		GameCenter.weekPVPSystem.onResZhousaiWinTimesHandler(realmsg);
	}
}
