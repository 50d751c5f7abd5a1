/*
 * Action only casts the incoming message to ResChangeServerMessage; nothing else is done with it.
 */
using Selrifen.NetWorker;


/// <summary>
/// 用户切换服务器返回
/// </summary>
public class ResChangeServerHandler : Handler {


	public override void Action()
	{
	    ResChangeServerMessage realmsg = (ResChangeServerMessage)message;


	}
}
