/*
 * Drives socket reconnection after a disconnect as a small state machine that Update steps.
 * OnDisconnect, hooked in Initialize, sets the start step. Update then shows the reconnect tip,
 * waits 3000 ms and calls Reconnect, whose async callback moves to the result step. On success the
 * result step logs in again; after MaxReconnectCount failed connects it shows a dialog offering
 * ReLogin; otherwise it loops back to retry. ResetStatus clears all flags before a fresh login.
 */
using System;
using Selrifen.NetWorker;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class ReconnectSystem
{

    int _reconnectCount = 0;
    const int MaxReconnectCount = 3;

    /// <summary>
    /// Step values: STEP_START (2) waits before connecting, STEP_CONNECT_RESULT (1) checks the last
    /// connect, and 0 means idle.
    /// </summary>
    int _needReconnect = 0; // 0, 不用; 1,重新连接 2, 发起重连
    const int STEP_START = 2;
    const int STEP_CONNECT_RESULT = 1;

    /// <summary>
    /// Time of day in milliseconds when the tip was shown; 0 means not shown yet, and 1 marks a
    /// retry.
    /// </summary>
    int tipsTime = 0;


    bool _connectSocketResult = false;
    /// <summary>
    /// Stays true until ResetStatus, so further disconnects are ignored until then.
    /// </summary>
    bool _isReconnecting = false; // true, 在重连
    public ReconnectSystem()
    {
    }

    public void Reconnect()
    {
        // If the socket already reported connected, this skips connecting and goes straight to the
        // result step, which then logs in.
        if (_connectSocketResult)
        {
            _reconnectCount = 0;
            _needReconnect = 1;
            return;
        }

        Debug.Log("2. 重连Socket");
        GameCenter.networker.Connect((bool _result) =>
        {
            // Only failed connects count toward the limit; a success resets the count.
            if (!_result)
                _reconnectCount++;
            else
                _reconnectCount = 0;

            _connectSocketResult = _result;
            _needReconnect = 1;
            Debug.Log("2. 重连结果: " + _result + "  次数: " + _reconnectCount);
        });

    }

    public void Initialize()
    {
        GameCenter.networker.OnSocketDisconnect = OnDisconnect;        
    }

    public void OnDisconnect(int code)
    {
        if (_isReconnecting)
        {
            return;
        }
        _needReconnect = STEP_START; // 2
        _isReconnecting = true;
        
    }

    public void Update()
    {
        switch (_needReconnect)
        {
            case STEP_START:


                // First pass only: show the tip, record the time and clear player data.
                if(tipsTime == 0)
                {
                    MessageTipControl.Instance.ShowReconnect();
                    tipsTime = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
                    Player.PlayerData.ClearInof();
                }

                if (tipsTime > 0)
                {
                    int aaComTime = (int)DateTime.Now.TimeOfDay.TotalMilliseconds - tipsTime;
                    // After a failed attempt tipsTime is 1, so the elapsed time is almost the
                    // whole time of day (about 36,000,000 ms at 10:00). The retry therefore starts
                    // on the next Update without the 3000 ms wait.
                    if (aaComTime >= 3000)
                    {
                        _needReconnect = 0;
                        Debug.Log("1. 发起断线重连 ");
                        Reconnect();
                        tipsTime = 0;
                    }
                }


                break;
            case STEP_CONNECT_RESULT:
                // Success hides the tip and sends the SDK login. After three failed connects, the
                // player is offered a full re-login; otherwise the start step runs again.
                if (_connectSocketResult)
                {
                    _needReconnect = 0;
                    MessageTipControl.Instance.HideReconnect();
                    SendLoginMsgWithSDK();
                }
                else if (_reconnectCount >= MaxReconnectCount)
                {
                    _needReconnect = 0;
                    MessageTipControl.Instance.HideReconnect();
                    MessageBox.ShowMessage("提示", LanguageTool.GetTextByKey("无法连接网络"), MessageBoxButtonChoice.Ok, ReLogin);
                }
                else
                {
                    _needReconnect = STEP_START;
                    tipsTime = 1;
                }
                break;
        }
    }

    public void SendReconnectMsg()
    {
        Debug.Log("3. 发送重连协议");
        ReqLoginUserMessage msg = new ReqLoginUserMessage();
        msg.Name = GameCenter.loginSystem.Account;
        msg.Password = GameCenter.loginSystem.Password;
        msg.PlatformName = "ixdanex";
        msg.ServerId = (short)1;
        // Marks this login as a reconnect; SendLoginMsgWithSDK sends 0 instead.
        msg.Reconnect = 1;
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    void SendLoginMsgWithSDK()
    {
        ReqLoginUserForSDKMessage msg = new ReqLoginUserForSDKMessage();
        msg.PlatformName = "ixdanex";
        msg.ServerId = GameCenter.loginSystem.ServerId;
        msg.Name = GameCenter.loginSystem.Account;
        msg.Token = GameCenter.loginSystem.Password;
        msg.AndroidId = ClientSetting.AndroidId;
        msg.Device = ClientSetting.PhoneModel;
        msg.DeviceOs = ClientSetting.SystemVersion;
        msg.Language = ClientSetting.PhoneLanguage;
        msg.GaId = ClientSetting.AdvertisingId;
        msg.Reconnect = 0;

        StatisticsSelriFen.LogMark(GameInfoCollect.ConnectGSStart);

        if (Networker.Instance.IsConnected)
        {
            StatisticsSelriFen.LogMark(GameInfoCollect.ConnectBeginSendMsg);
        }
        Networker.Instance.SendMessage(msg, msg.GetId());
    }


    public bool ReconnectSocketResult()
    {
        return _connectSocketResult;
    }

    public void ReLogin()
    {
        // Resets systems, drops every event listener, switches to the login state and broadcasts
        // logout before loading the Title scene.
        GameCenter.ResetSystem();

        MessageTipControl.Instance.BeginLoading();
        Singleton<EventManager>.Instance.UnRegisterAll();
        Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.Login);
        // 这个是为了登出相应系统中的监听和委托
        FOTEventDispatch.BroardcastEvent(EventType.LoginOut, null);
        //清空部分玩家数据，用于临时解决未知错误（登录灰屏后数据重置问题）
        Player.PlayerData.ClearInof();
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// 再次登录时重置
    /// </summary>
    public void ResetStatus()
    {
        _connectSocketResult = false;
        _isReconnecting = false;
        _needReconnect = 0;
        tipsTime = 0;
        _reconnectCount = 0;
    }

    public void ReconnectEnd(bool result)
    {
    }

    public void StartReconnect()
    {
        MessageBox.ShowMessage("提示", LanguageTool.GetTextByKey("无法连接网络"), MessageBoxButtonChoice.Ok, ReLogin);
    }

}
