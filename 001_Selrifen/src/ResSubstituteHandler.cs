/*
 * Handles a notice that the account was logged in elsewhere. A notice whose Ip equals
 * GameCenter.networker.IP is ignored. In WorldState an Ok box leads to a full session teardown and
 * the Title scene; in LoginState Ok only broadcasts LoginOut; other states get no response.
 */
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


/// <summary>
/// 顶号处理
/// </summary>
public class ResSubstituteHandler : Handler
{


    public override void Action()
	{
        ResSubstituteMessage realmsg = (ResSubstituteMessage)message;

        if (realmsg.Ip == GameCenter.networker.IP)
        {
            return;
        }

        if (Singleton<GameCaseManager>.Instance.CurrentProcess is WorldState)
        {
            MessageBox.ShowMessage("提示", "您的账号已在其他设备上登录", MessageBoxButtonChoice.Ok, () =>
            {
                // These steps run only after Ok is pressed, in this order: loading screen, Login
                // state, LoginOut event, Title scene, then clearing player data and systems.
                MessageTipControl.Instance.BeginLoading();
                Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.Login);
                FOTEventDispatch.BroardcastEvent(EventType.LoginOut, null);
                SceneManager.LoadScene("Title");//载入Title场景
                Player.PlayerData.ClearInof();
                GameCenter.ResetSystem();
                KTPlayManager.LogOut();
                Resources.UnloadUnusedAssets();
            }, null, string.Empty, string.Empty);
        }
        else if (Singleton<GameCaseManager>.Instance.CurrentProcess is LoginState)
        {
            MessageBox.ShowMessage("提示", "您的账号已在其他设备上登录", MessageBoxButtonChoice.Ok, () =>
            {
                FOTEventDispatch.BroardcastEvent(EventType.LoginOut, null);
            }, null, string.Empty, string.Empty);
        }
	}
}
