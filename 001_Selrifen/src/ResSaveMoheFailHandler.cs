using Selrifen.NetWorker;

/// <summary>
/// 魔盒保存结果
/// </summary>
public class ResSaveMoheFailHandler : Handler {

	public override void Action()
	{
		ResSaveMoheFailMessage realmsg = (ResSaveMoheFailMessage)message;
		GameCenter.magicBoxSystem.onResSaveMoheFailHandler(realmsg);
	}
}
