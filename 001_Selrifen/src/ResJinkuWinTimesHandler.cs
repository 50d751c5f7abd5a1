/*
 * Action casts the message to ResJinkuWinTimesMessage and forwards it to
 * GameCenter.treasurePVPSystem.onResJinkuWinTimesHandler.
 */
using Selrifen.NetWorker;


/// <summary>
/// 每日连胜次数回复
/// </summary>
public class ResJinkuWinTimesHandler : Handler {


	public override void Action()
	{
	    ResJinkuWinTimesMessage realmsg = (ResJinkuWinTimesMessage)message;

		GameCenter.treasurePVPSystem.onResJinkuWinTimesHandler(realmsg);
	}
}
