/*
 * Singleton that on initialize caps the frame rate at 30, keeps the screen awake and registers
 * 消息处理_账号注销结果 for S2C_账号注销结果, and disconnects on uninitialize. A forced-logout message
 * disconnects, clears isLogin and shows a notice whose Ok callback, 返回标题画面, returns to the Title
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RalsaRa;
using System.IO;

public class DaemonSystem : Singleton<DaemonSystem>
{
    private void Start()
    {

    }

    protected override void OnInitialize()
    {
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Network.注册消息(MsgType.S2C_账号注销结果, 消息处理_账号注销结果);
    }

    protected override void OnUninitialize()
    {
        Debug.Log("DaemonSystem  OnDestroy");
        Network.Instance.断开连接();
    }

    private void QuitApp()
    {
        Application.Quit();
    }

    private void CancelQuit()
    {

    }

    public void 消息处理_账号注销结果(MemoryStream ms)
    {
        // The payload is a single protobuf int cast to 账号注销结果; codes outside the four checked
        // cases fall through to a box showing result.ToString().
        账号注销结果 result = (账号注销结果)ProtoBuf.Serializer.Deserialize<int>(ms);
        Network.Instance.断开连接();
        Network.Instance.isLogin = false;
        if(result == 账号注销结果.账号其他地方登录)
        {
            MessageBox.ShowMessage("提示", "您的账号已在其他设备上登录",MessageBoxButtonChoice.Ok, 返回标题画面);
            return;
        }
        if(result == 账号注销结果.账号被封禁)
        {
            MessageBox.ShowMessage("提示", "您的账号因违规已被封禁，请联系客服人员", MessageBoxButtonChoice.Ok, 返回标题画面);
            return;
        }
        if(result == 账号注销结果.系统关闭)
        {
            MessageBox.ShowMessage("提示", "游戏服务器已关闭", MessageBoxButtonChoice.Ok, 返回标题画面);
            return;
        }
        if(result == 账号注销结果.客户端无心跳)
        {
            MessageBox.ShowMessage("提示", "长时间没有操作需重登录", MessageBoxButtonChoice.Ok, 返回标题画面);
            return;
        }
        MessageBox.ShowMessage("提示", result.ToString(), MessageBoxButtonChoice.Ok, 返回标题画面);
    }

    /// <summary>
    /// Enters the login state, broadcasts LoginOut, loads Title, clears the player's data and resets the
    /// systems (which closes the main link), as ResSubstituteHandler does, then logs out of KTPlayManager;
    /// it clears isLogin itself, so a direct call leaves the same state as the handler.
    /// </summary>
    public void 返回标题画面()
    {
        Network.Instance.isLogin = false;
        Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.Login);
        FOTEventDispatch.BroardcastEvent(EventType.LoginOut, null);
        SceneManager.LoadScene("Title");
        Player.PlayerData.ClearInof();
        GameCenter.ResetSystem();
        KTPlayManager.LogOut();
    }
}
