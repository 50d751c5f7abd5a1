/*
 * Controls the PVE scene as a singleton, switching between the campaign WarMap and the 3D
 * NewWorldMap. Awake registers a UIPVEReward handler that adds the received value as gold, and
 * OnDestroy removes it. ShowWarMap stores the chosen map in Player and PlayerPrefs, picks the
 * matching campaign record, and either rebuilds or refreshes the campaign map. It shows the map's
 * introduction once per account. BackHome is installed as the back action and works in two steps:
 * war map to world map, then out of PVE.
 */
using RalsaRa;
using UnityEngine.UI;
using System.Collections.Generic;
using Map = System.Collections.Generic.Dictionary<int, int>;
using UnityEngine;
using System.Text;
using UnityEngine.Events;

public class ScenePVE : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this object has woken.
    /// </summary>
    public static ScenePVE Instance { get { return _Instance; } }

    private static ScenePVE _Instance = null;

    public Canvas CanvasPVE;

    // 世界地图
    public NewWorldMap worldMap;

    public WarMap warMap;

    // 成就提示
    public GameObject taskTipScale;

    public bool isCanPlayTaskTip = false;
    private int 金钱奖励 = 0;
    public static bool PVE战斗结果;

  
    private List<int> m_openedMap = new List<int>();

    StringBuilder sb = new StringBuilder();
    void Awake()
    {
        _Instance = this;
        warMap.Init();
        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIPVEReward, 消息处理_PVE关卡战斗结果);

        m_openedMap.Clear();
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIPVEReward, 消息处理_PVE关卡战斗结果);
    }

    // Use this for initialization
    void Start()
    {
    }

    public void Show()
    {
        ShowWarMap(Player.curMapID);
        CanvasPVE.gameObject.SetActive(true);
        Launcher.SetBackAction(BackHome);
    }

    public void BackHome()
    {
        // The first back press returns from the war map to the world map scene. The next one
        // leaves PVE and clears the back action.
        if (warMap.gameObject.activeInHierarchy)
        {
            warMap.gameObject.SetActive(false);
            worldMap.m_worldMapScene.SetActive(true);
            warMap.SavePosition();
        }
        else
        {
            GameMain.Instance.ShowWorldMapUI(false);
            if (Player.玩家数据.签到天数 == 0) GameMain.Instance.ShowSignAward();
            if (GameMain.Instance.goLoading.activeInHierarchy)
                GameMain.Instance.goLoading.SetActive(false);
            Launcher.SetBackAction(null);
        }
        if (UIGuideManagerForm.Instance != null)
            UIGuideManagerForm.Instance.DoGuideUI(UIGuide.点击战役返回, 0);
    }

    public void ShowWarMap(int mapID, int type=0)
    {
        ShowOrHideAchievement(UITool.isAchievementTip);

        GameMain.Instance.ShowWorldMapUI(true);
        // An ID of 0 or less shows map 1 without changing Player.curMapID. PlayerPrefs still
        // records 1.
        if (mapID <= 0)
        {
            mapID = 1;
        }
        else
        {
            Player.curMapID = mapID;
        }
        PlayerPrefs.SetInt(ClientSetting.Account + "WarIndex", mapID);
        // The first matching campaign record becomes current. If none matches, the previous record
        // stays.
        foreach (var item in Player.PlayerData.CampaignLogList)
        {
            if (item != null && item.战役编号 == mapID)
            {
                Player.当前战役记录 = item;
                break;
            }
        }
        // Rebuilds the war map only when the map ID changes. Otherwise it only refreshes it.
        if (warMap.m_mapID != mapID)
        {
            warMap.m_mapID = mapID;
            warMap.Create();
        }
        else
        {
            warMap.Refresh();
        }

        // The flag is per account and per map. The introduction appears only for type 1 while the
        // flag is 0, and setting it to 1 makes later calls close the description instead.
        int isFirstWarIndex = PlayerPrefs.GetInt(ClientSetting.Account + "isFirstWarIndex_" + mapID, 0);
        if (type == 1 && isFirstWarIndex == 0)
        {
           warMap.ShowWarDesc();
            warMap.mapIndex = 0;
            m_openedMap.Add(mapID);
            PlayerPrefs.SetInt(ClientSetting.Account + "isFirstWarIndex_" + mapID, 1);
        }
        else
        {
            warMap.CloseDesc();
        }
        PlayerPrefs.SetInt(ClientSetting.Account + "MapIndex", mapID);

        PlayerPrefs.Save();
        CanvasPVE.gameObject.SetActive(true);
        CanvasPVE.gameObject.SetActive(true);
        warMap.gameObject.SetActive(true);
        worldMap.m_worldMapScene.SetActive(false);
        // Marks the first not-yet-entered record for this map as entered.
        for (int i = 0; i < Player.PlayerData.CampaignLogList.Count; i++)
        {
            玩家战役记录 战役 = Player.PlayerData.CampaignLogList[i];
            if (战役.战役编号 == mapID && 战役.已进入 == false)
            {
                战役.已进入 = true;
                break;
            }
        }
    }

    public void ShowWorldMap()
    {
        
		warMap.SavePosition();
        worldMap.Refresh();
        worldMap.gameObject.SetActive(true);
        warMap.gameObject.SetActive(false);
        CanvasPVE.gameObject.SetActive(true);

        // Marks only the first not-entered campaign, and sends one clear message per call.
        for (int i = 0; i < Player.PlayerData.CampaignLogList.Count; i++)
        {
            玩家战役记录 战役 = Player.PlayerData.CampaignLogList[i];
            if (战役.已进入 == false)
            {
                战役.已进入 = true;
                Network.Instance.GSLink.SendMsg(MsgType.C2S_去掉战役红点, 1);
                break;
            }
        }
        WarMap.Instance.EnterWorldTipScale.gameObject.SetActive(false);
        worldMap.m_worldMapScene.SetActive(true);
    }

    public void ShowOrHideAchievement(bool b)
    {
        taskTipScale.gameObject.SetActive(b);
    }


   

    /// <summary>
    /// The event's int is passed straight to Player.增加金币.
    /// </summary>
    public void 消息处理_PVE关卡战斗结果(int value)
    {
        Player.增加金币(value);
    }
}
