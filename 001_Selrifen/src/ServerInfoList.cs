/*
 * Builds the list of login servers from a JSON document, filtering and decoding each entry.
 * SetServerList clears the list and parses ServerList.json from StreamingAssets.
 * ParseServerListJson reads data.list, turns each element into a ServerInfo through
 * ReadServerElementFormData and sorts the result by numeric server id. Each element passes a
 * whitelist check first, then SpellLoginServerState and SpellLoginServerLabel turn its status and
 * label strings into a comma-joined code string. Elements missing an id, rejected by the whitelist
 * or failing to parse are dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 获取服务器列表，返回的所有服务器列表
/// </summary>
public class ServerInfoList : Singleton<ServerInfoList>
{
    /// <summary>
    /// 外部直接调用该方法，获取服务器列表
    /// </summary>
    public void SetServerList()
    {
        // ParseServerListJson only appends, so clearing here keeps repeated calls from duplicating
        // servers.
        serverInfoList.Clear();
        ParseServerListJson(System.IO.File.ReadAllText(Application.streamingAssetsPath + "/ServerList.json"));
    }


    /// <summary>
    /// 获取服务器列表结束
    /// </summary>
    /// <param name="www"></param>
    public void downloadServerListFinish(WWW www)
    {
    }
    
    public List<ServerInfo> ServerList
    {
        get
        {
            return serverInfoList;
        }
        set
        {
            serverInfoList = value;
        }
    }
    List<ServerInfo> serverInfoList = new List<ServerInfo>();
    
    public void ParseServerListJson(string json)
    {
        FLogger.Log("解析服务器列表json"+json);
        JSONNode jsonObj = JSON.Parse(json);
        JSONNode errorCode = jsonObj["error_code"];
        // When error_code is present, any value other than the one compared here stops parsing
        // before anything is appended or sorted.
        if(errorCode != null)
        {
            if(errorCode.Value != "P1111"){
                return;
            }
        }
        JSONNode dataJsonObj = jsonObj["data"];
        if(dataJsonObj != null)
        {
            JSONNode serverListNode = dataJsonObj["list"];
           if(serverListNode != null)
            {
                // Null results from ReadServerElementFormData are skipped, so one bad element does
                // not stop the rest.
                for(int i = 0;i < serverListNode.Count;i++)
                {
                    ServerInfo info = ReadServerElementFormData(serverListNode[i]);
                    if (info != null)
                    {
                        serverInfoList.Add(info);
                    }
                    
                }
            }
        }

        // Ids are compared as integers, so "10" sorts after "9"; ids that fail to parse count as
        // 0.
        serverInfoList.Sort(delegate(ServerInfo s1, ServerInfo s2)
        {
            int a1 = 0;
            int.TryParse(s1.ServerId, out a1);
            int a2 = 0;
            int.TryParse(s2.ServerId, out a2);
            if (a1 < a2)
            {
                return -1;
            }
            if (a1 > a2)
            {
                return 1;
            }
            if (a1 == a2)
            {
                return 0;
            }
            return 0;
        }
        
        );
    }

	protected override void OnInitialize()
	{
		base.OnInitialize();
	}

	/// <summary>
	/// 读取服务器信息
	/// </summary>
	/// <param name="serverNodeJSON"></param>
	/// <returns></returns>
    private ServerInfo ReadServerElementFormData(JSONNode serverNodeJSON)
	{
        // Stays null unless the element has an id, passes the whitelist and is read without an
        // exception.
        ServerInfo info = null;
        if (serverNodeJSON != null)
        {
            if (string.IsNullOrEmpty(serverNodeJSON[ServerAttributes.serverid.ToString()]) == false)
            {
                try
                {
                    info = new ServerInfo();
                    info.Name = serverNodeJSON[ServerAttributes.name.ToString()];

                    string white_key_content = serverNodeJSON[ServerAttributes.white_key.ToString()];

                    bool forceToShowServer = false;

                    // The whitelist is checked before the remaining fields are read; a rejected
                    // element returns null, and a match also forces the server to show as open.
                    if (CheckWhiteKey(white_key_content, out forceToShowServer))
                    {
                        info.White_key = white_key_content;
                    }
                    else
                    {
                        return null;
                    }

                    info.ServerId = serverNodeJSON[ServerAttributes.serverid.ToString()];
                    info.Version = serverNodeJSON[ServerAttributes.version.ToString()];
                    string statesMsg = serverNodeJSON[ServerAttributes.status.ToString()];
                    info.Status = statesMsg;
                    string labelsMsg = serverNodeJSON[ServerAttributes.label.ToString()];

                    bool specialMark = false;
                    // specialMark comes back true when the status contains the censor entry, and
                    // is stored as CensorMark.
                    info.ServerStatus = SpellLoginServerState(statesMsg, labelsMsg, out specialMark, forceToShowServer);
                    info.CensorMark = specialMark;
                   
                    info.Ip = serverNodeJSON[ServerAttributes.ip.ToString()];
                    // int.Parse throws on a missing or non-numeric port or gsport; the catch logs
                    // it and the element is dropped.
                    info.Port = int.Parse(serverNodeJSON[ServerAttributes.port.ToString()]);
                    info.GsPort = int.Parse(serverNodeJSON[ServerAttributes.gsport.ToString()]);
                    info.DownloadAddress = serverNodeJSON[ServerAttributes.download.ToString()];
                }
                catch (Exception ex)
                {
                   FLogger.LogError(string.Format("ReadServerElementFormData (json) Exception : Error[{0}]", ex.ToString()));
                   info = null;
                }
            }
        }
        return info;
	}

    /// <summary>
    /// 服务器状态明确，可以用关闭、h火爆、推荐、
    /// </summary>
    /// <param name="states"></param>
    /// <param name="labels"></param>
    /// <returns></returns>
    static string SpellLoginServerState(string states, string labels, out bool setSpecialMark, bool forceToShowServer = false)
    {
        string strState = string.Empty;
        setSpecialMark = false;

        // An empty or null status yields an empty string.
        if (!String.IsNullOrEmpty(states))
        {
            string[] currentStates = states.Split(',');
            if (currentStates != null)
            {
                //检查是否要进入审查
                for (int theIndex = 0;theIndex < currentStates.Length;theIndex ++ )
                {
                    string current = currentStates[theIndex];
                    if (String.IsNullOrEmpty(current) == false)
                    {
                        // Case and surrounding spaces are ignored for the censor check, but the
                        // state matching below compares each entry exactly.
                        if (current.Trim().ToLower() == LSInfoLabelEnums.censor.ToString())
                        {
                            setSpecialMark = true;
                            break;
                        }
                    }
                }


                // Example: status "open,censor" with labels "hot" gives the Opened code, a comma,
                // then the Hot code and a comma; censor matches no state and adds nothing. close
                // and hide both give the Closed code, and no separator follows Closed or Debug
                // codes.
                for (int theIndex = 0; theIndex < currentStates.Length; theIndex++)       
                {
                    string currentState = currentStates[theIndex];
                    if (String.IsNullOrEmpty(currentState) == false)
                    {
                        // When the whitelist forced visibility, the first non-empty entry is
                        // treated as open, and the break after it limits the result to a single
                        // open entry.
                        if (forceToShowServer)
                        {
                            currentState = LSInfoStateEnums.open.ToString();
                        }
                        if (currentState == LSInfoStateEnums.open.ToString())
                        {
                            strState += ((int)ServerState.Opened).ToString();
                            strState += ",";
                            strState += SpellLoginServerLabel(labels);
                            if (forceToShowServer)
                            {
                                break;
                            }
                        }
                        else if (currentState == LSInfoStateEnums.close.ToString())
                        {
                            strState += ((int)ServerState.Closed).ToString();
                        }
                        else if (currentState == LSInfoStateEnums.hide.ToString())
                        {
                            strState += ((int)ServerState.Closed).ToString();
                        }
                        else if (currentState == LSInfoStateEnums.debug.ToString())
                        {
                            strState += ((int)ServerState.Debug).ToString();
                        }
                    }
                }
            }
        }

        return strState;
    }

    /// <summary>
    /// 拼接服务器标签
    /// </summary>
    /// <param name="labels"></param>
    /// <returns></returns>
    static string SpellLoginServerLabel(string labels)
    {
        // Each recognized label, compared trimmed and lower-case, appends its code and a comma in
        // input order; unknown labels are skipped, so "Hot, x ,new" gives the Hot code then the
        // New code, each followed by a comma.
        string strLabel = string.Empty;
        if (string.IsNullOrEmpty(labels))
        {
            return strLabel;
        }

        string[] currentLabels = labels.Split(',');
        if (currentLabels != null)
        {
            for (int theIndex = 0, len = currentLabels.Length; theIndex < len; theIndex++)
            {
                var currentLabel = currentLabels[theIndex];
                if (String.IsNullOrEmpty(currentLabel) == false)
                {
                    if (currentLabel.Trim().ToLower() == "new")
                    {
                        strLabel += ((int)ServerState.New).ToString();
                        strLabel += ",";
                    }
                    if (currentLabel.Trim().ToLower() == LSInfoLabelEnums.full.ToString())
                    {
                        strLabel += ((int)ServerState.Full).ToString();
                        strLabel += ",";
                    }
                    if (currentLabel.Trim().ToLower() == LSInfoLabelEnums.hot.ToString())
                    {
                        strLabel += ((int)ServerState.Hot).ToString();
                        strLabel += ",";
                    }
                    if (currentLabel.Trim().ToLower() == LSInfoLabelEnums.recommend.ToString())
                    {
                        strLabel += ((int)ServerState.Recommend).ToString();
                        strLabel += ",";
                    }

                    if (currentLabel.Trim().ToLower() == LSInfoLabelEnums.isagent.ToString())
                    {
                        strLabel += ((int)ServerState.IsAgent).ToString();
                        strLabel += ",";
                    }
                }
            }
        }
        return strLabel;
    }

    /// <summary>
    /// 白名单列表是否匹配上
    /// </summary>
    /// <param name="keys"></param>
    /// <returns></returns>
    static bool CheckWhiteKey(string keys, out bool forceToShowServer)
    {
        // With no key list every user may see the server, without forcing it open.
        bool available = true;
        forceToShowServer = false;
        if (!string.IsNullOrEmpty(keys))
        {
            string[] keyArr = keys.Split(',');
            if (keyArr != null && keyArr.Length > 0)
            {
                string tempUID = tempUserID;
                // With a key list but no user id the server is rejected.
                if (!string.IsNullOrEmpty(tempUID))
                {
                    for (int i = 0, len = keyArr.Length; i < len; i++)
                    {
                        // A non-matching key sets the result false, but a match breaks out with
                        // true and forces visibility, so keys "a,b" with user "b" end true. Empty
                        // entries are skipped, so a list like "," leaves the result true.
                        string key = keyArr[i];
                        if (!string.IsNullOrEmpty(key))
                        {
                            if (key != tempUID)
                            {
                                available = false;
                            }
                            else
                            {
                                available = true;
                                forceToShowServer = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    available = false;
                }
            }
        }

        return available;
    }

    /// <summary>
    /// User id compared against the whitelist keys; while it is empty, every server with a key list
    /// is rejected.
    /// </summary>
    static string tempUserID = string.Empty;
}
