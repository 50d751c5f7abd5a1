/*
 * Action casts the message to ResLampMessage and passes it to
 * GameCenter.lampMessagelSystem.SetLampMessageInfo.
 */
using Selrifen.NetWorker;


/// <summary>
/// 返回全服广播
/// </summary>
public class ResLampHandler : Handler {


	public override void Action()
	{
	    ResLampMessage realmsg = (ResLampMessage)message;

		GameCenter.lampMessagelSystem.SetLampMessageInfo (realmsg);
	}
}
