using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RalsaRa;
using UnityEngine;

/// <summary>
/// 第二条连接（RalsaRa GSLink）：登录后连上 serverIP:serverPort（断开后重连，连不上时广播 ConnectError），消息在主线程的 Update 里分发
/// </summary>
public class Network
{
    public static Network Instance = new Network();
    public static IPAddress serverIP;
    public static IPAddress serverIPv6;
    public static int serverPort;
    public static string serverStatu;

    static Dictionary<MsgType, Action<MemoryStream>> 消息处理表 = new Dictionary<MsgType, Action<MemoryStream>>();

    public LinkInClient GSLink;
    public bool isLogin;
    bool 已尝试连接;

    public static void 注册消息(MsgType type, Action<MemoryStream> 处理)
    {
        消息处理表[type] = 处理;
    }

    public static void 注销消息(MsgType type)
    {
        消息处理表.Remove(type);
    }

    /// <summary>
    /// 清空战场待处理的消息
    /// </summary>
    public static void ClearBattleMsg()
    {
        GameCenter.battleSystem.msgType.Clear();
    }

    public void Update()
    {
        if (GSLink != null && GSLink.Closing)
        {
            断开连接();
        }
        if (GSLink == null && isLogin && !已尝试连接 && serverIP != null && !string.IsNullOrEmpty(Player.PlayerData.PlayerAccount))
        {
            已尝试连接 = true;
            try
            {
                GSLink = new LinkInClient(serverIP, serverPort, false);
                GSLink.StartReceive();
                GSLink.SendMsg(MsgType.ACK_LOGIN, Player.PlayerData.PlayerAccount);
            }
            catch (Exception e)
            {
                Debug.LogError("GSLink 连接失败 " + e.Message);
                GSLink = null;
                FOTEventDispatch.BroardcastEvent(EventType.ConnectError);
            }
        }
        if (GSLink == null)
        {
            return;
        }
        RecMsg msg;
        while (GSLink != null && (msg = GSLink.RecMsg()) != null)
        {
            Action<MemoryStream> 处理;
            if (消息处理表.TryGetValue((MsgType)msg.type, out 处理))
            {
                处理(msg.ms);
            }
        }
    }

    public void 断开连接()
    {
        if (GSLink != null)
        {
            GSLink.断开("断开连接");
            GSLink = null;
        }
        已尝试连接 = false;
    }

    public void ReLogin()
    {
        断开连接();
        GameCenter.reconnectSystem.ReLogin();
    }
}
