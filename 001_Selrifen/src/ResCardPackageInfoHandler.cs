using Selrifen.NetWorker;

/// <summary>
/// 卡包信息
/// </summary>
public class ResCardPackageInfoHandler : Handler {

	public override void Action()
	{
		ResCardPackageInfoMessage realmsg = (ResCardPackageInfoMessage)message;
		for (int i = 0; i < realmsg.Packages.Count; i++)
		{
			GameCenter.cardPackageSystem.InitCardPackinfo(realmsg.Packages[i]);
		}
		Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UICardPackage_Refresh);
	}
}
