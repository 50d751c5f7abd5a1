using Selrifen.NetWorker;

/// <summary>
/// 魔盒抽卡失败
/// </summary>
public class ResDrawMoheFailHandler : Handler {

	public override void Action()
	{
		ResDrawMoheFailMessage realmsg = (ResDrawMoheFailMessage)message;
		GameCenter.magicBoxSystem.onResDrawMoheFailHandler(realmsg);
	}
}
