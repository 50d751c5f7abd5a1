using Selrifen.NetWorker;

/// <summary>
/// 魔盒参赛结果
/// </summary>
public class ResOpenMoheFailHandler : Handler {

	public override void Action()
	{
		ResOpenMoheFailMessage realmsg = (ResOpenMoheFailMessage)message;
		GameCenter.magicBoxSystem.onResOpenMoheFailMessage(realmsg);
	}
}
