using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WorldMap : MonoBehaviour
{
    private static WorldMap _Instance;

    public static WorldMap Instance
    {
        get {
            if (_Instance == null)
            {
                _Instance = new WorldMap();
            }
            return _Instance;
        }
    }
    public Image ImageWorldMap;

    private GameObject PrefabEntryWar;

    [SerializeField]
    private Button buttonPrev;
    [SerializeField]
    private Button buttonNext;

    [SerializeField]
    private TweenPosition tpWorldMap;

    public Text textTotalProgress;

    public int warPageIndex = 0;

    private int maxPageIndex;

    private bool initFinsh;

    public ScrollRect entryRect;


    List<EntryWar> entryWarList = new List<EntryWar>();

    public void Init()
    {
        PrefabEntryWar = CustomResources.GetPrefabByName("PrefabEntryWar");
        maxPageIndex = (PveDB.所有战役.Count - 3) / 3;
    }

    void Awake()
    {
        _Instance = this;
        gameObject.SetActive(false);
    }

    void Start () {
        
    }

    public void Refresh()
    {
        int 获得的总通关数 = 0;
        foreach (var i in Player.玩家数据.战役记录列表)
        {
            战役 所有战役中记录的战役 = PveDB.获取战役(i.战役编号);

            if (所有战役中记录的战役 == null || 所有战役中记录的战役.是否显示 == false)
            {
                continue;
            }

            foreach (var k in i.关卡记录列表)
            {
                关卡 对应的关卡记录 = 所有战役中记录的战役.获取关卡(k.编号);

                if (对应的关卡记录 == null) continue;
                if (k.胜利次数 >= 对应的关卡记录.完成所需通关次数)
                {
                    获得的总通关数 += 对应的关卡记录.完成所需通关次数;
                }
                else
                {
                    获得的总通关数 += k.胜利次数;
                }
            }
        }

        if (textTotalProgress != null)
        {
            textTotalProgress.text = LanguageTool.GetTextByKey("关卡通关总数：") + 获得的总通关数 + "/" + PveDB.获取所有战役关卡总数();
        }

        if (entryWarList.Count < 1 && PrefabEntryWar != null)
        {
            for (int i = 0; i < PveDB.所有战役.Count; i++)
            {
                if (PveDB.所有战役[i].是否显示 == false)
                {
                    continue;
                }
                GameObject tmpObj = UITool.生成对象(PrefabEntryWar, ImageWorldMap.transform);
                EntryWar entryWar = tmpObj.GetComponent<EntryWar>();
                entryWar.RefreshInfo(PveDB.所有战役[i], 获得的总通关数);
                tmpObj.transform.localPosition = new Vector2((i % 3) * 500 - 500 + (i / 3) * 1920, 0);
                entryWarList.Add(entryWar);
            }

        }
        else
        {
            int entryIndex = 0;
            for (int i = 0; i < PveDB.所有战役.Count; i++)
            {
                if (PveDB.所有战役[i].是否显示 == false)
                {
                    continue;
                }
                if (entryIndex >= entryWarList.Count)
                {
                    break;
                }
                entryWarList[entryIndex].RefreshInfo(PveDB.所有战役[i], 获得的总通关数);
                entryIndex++;
            }
        }

        RefreshPrevAndNext();

    }

    /// <summary>
    /// 上一页
    /// </summary>
    public void PrevMap(bool b = false)
    {
        if (warPageIndex == 0)
        {
            return;
        }
        warPageIndex--;
        buttonPrev.gameObject.SetActive(false);
        buttonNext.gameObject.SetActive(false);
        tpWorldMap.from = ImageWorldMap.transform.localPosition;
        tpWorldMap.to = new Vector2(-(warPageIndex) * 1920 + 960, 0);
        if (b)
        {
            tpWorldMap.duration = 0.1f;
        }
        else
        {
            tpWorldMap.duration = 0.3f;
        }
        tpWorldMap.ResetToBeginning();
        tpWorldMap.PlayForward();

        PlayerPrefs.SetInt(ClientSetting.Account + "warPageIndex", warPageIndex);
        PlayerPrefs.Save();
    }

    public void NextMap(bool b = false)
    {
        if (warPageIndex == maxPageIndex)
        {
            return;
        }
        warPageIndex++;
        buttonPrev.gameObject.SetActive(false);
        buttonNext.gameObject.SetActive(false);
        tpWorldMap.from = ImageWorldMap.transform.localPosition;
        tpWorldMap.to = new Vector2(-(warPageIndex) * 1920 + 960, 0);
        if (b)
        {
            tpWorldMap.duration = 0.1f;
        }
        else
        {
            tpWorldMap.duration = 0.3f;
        }
        tpWorldMap.ResetToBeginning();
        tpWorldMap.PlayForward();
        PlayerPrefs.SetInt(ClientSetting.Account + "warPageIndex", warPageIndex);
        PlayerPrefs.Save();
    }

    public void RefreshPrevAndNext()
    {
        if (warPageIndex > 0)
        {
            buttonPrev.gameObject.SetActive(true);
        }
        else
        {
            buttonPrev.gameObject.SetActive(false);
        }
        if (warPageIndex < maxPageIndex)
        {
            buttonNext.gameObject.SetActive(true);
        }
        if (warPageIndex == maxPageIndex)
        {
            buttonNext.gameObject.SetActive(false);
        }
    }

    private enum 关卡情况 { 无, 通关数不足, 卡组数量不足 }
}
