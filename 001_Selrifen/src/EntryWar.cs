using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine;

public class EntryWar : MonoBehaviour {


    public Button ButtonEntry;

    public Image ImageBG;

    public Text TextName;

    public Text TextProgress;

    public Image ImageProgressBG;

    public Image ImageIsland1;

    public Image ImageIsland2;

    public Text TextInfo;

    public Image imageRace;

    public BetterOutline outlineTextName;
    public BetterOutline outlineTextInfo;

    public Material disColorRace;

    public 战役 war;
    public Image lockImage;
    public Button buyWarBtn;
    public Text buyWarPrice;
    public Material materialDisColor;
    public 战役状态 warStatus;
    public TweenScale tipScale;

    public Text btnText;

    void Awake()
    {
        btnText.text = LanguageTool.GetTextByKey(btnText.text);
        tipScale = this.transform.Find("tip").GetComponent<TweenScale>();
    }

    void Start () {
        ButtonEntry.onClick.AddListener(OnClick);
    }

    public void ShowLock(bool isLock)
    {
        if (isLock)
        {
            outlineTextName.effectColor = new Color(0, 0, 0, 0.8f);
            imageRace.material = disColorRace;
            lockImage.gameObject.SetActive(true);
            buyWarBtn.gameObject.SetActive(true);
        }
        else
        {
            outlineTextName.effectColor = new Color32(75,44, 20,255);
            lockImage.gameObject.SetActive(false);
            buyWarBtn.gameObject.SetActive(false);
        }

    }
	
    public void OnClick()
    {
        if (warStatus == 战役状态.未解锁)
        {
            string sr = string.Format(LanguageTool.GetTextByKey("达成成就：\n\n拥有{0}卡牌{1}张\n(需在成就界面领取)"), (种族枚举)war.主要种族限制, (war.主要种族限制 > 0 ? war.主要种族最少卡牌数量 : 100));
            MessageBox.ShowMessage("解锁条件","<size=40>"+UITool.添加换行符(sr)+"</size>", MessageBoxButtonChoice.Ok);
        }

        if (warStatus == 战役状态.已解锁)
        {
            if (PlayerPrefs.GetInt(war.名称) == 0)
            {
                PlayerPrefs.SetInt(war.名称, 1);
            }
            if (tipScale.gameObject.activeInHierarchy)
            {
                tipScale.gameObject.SetActive(false);
            }
            ScenePVE.Instance.ShowWarMap(war.编号, 1);
        }

    }

    public void RefreshInfo(战役 mWar, int 总通关数)
    {
        war = mWar;
        ImageBG.sprite = CustomResources.GetSpriteByName("Env/" + mWar.背景图文件名);
        if (mWar.主要种族最少卡牌数量 > 0)
        {
            imageRace.sprite = CustomResources.GetSpriteByName("RaceIcons/btn_race_img" + mWar.主要种族限制 + "_L");
            imageRace.gameObject.SetActive(true);
        }
        else
        {
            imageRace.gameObject.SetActive(false);
        }
        TextName.text = LanguageTool.GetTextByKey(mWar.名称);
        ImageIsland1.sprite = CustomResources.GetSpriteByName("Islands/" + mWar.小岛图标名称);
        ImageIsland2.sprite = CustomResources.GetSpriteByName("Islands/" + mWar.大岛图标名称);
        
        if (mWar.主要种族最少卡牌数量 > 0)
        {
            if (Player.玩家数据.获取战役记录(mWar.编号) != null)
            {
                ImageProgressBG.gameObject.SetActive(true);
                ImageBG.material = null;
                warStatus = 战役状态.已解锁;
                ShowLock(false);
                TextInfo.text = string.Format(LanguageTool.GetTextByKey("卡组中卡牌数量要求"), (种族枚举)mWar.主要种族限制, mWar.主要种族最少卡牌数量);

                if (PlayerPrefs.GetInt(mWar.名称) == 0)
                {
                    tipScale.gameObject.SetActive(true);
                    tipScale.enabled = true;
                }
                
            }
            else
            {
                ImageProgressBG.gameObject.SetActive(false);
                ImageBG.material = materialDisColor;
                warStatus = 战役状态.未解锁;
                ShowLock(false);
                TextInfo.text = string.Format(LanguageTool.GetTextByKey("解锁条件:\n拥有{0}卡牌{1}张"), (种族枚举)mWar.主要种族限制, (war.主要种族限制 > 0 ? war.主要种族最少卡牌数量 : 100));
            }
        }
        else
        {
            TextInfo.text =string.Empty;
        }

        玩家战役记录 warRecord = Player.获取玩家战役记录(mWar.编号);
        if (warRecord == null)
        {
            TextProgress.text = string.Format("<color=#ff0000>0</color><color=#ffffff>/{0}</color>", mWar.总挑战数);
        }
        else
        {
            int 当前关卡通关数 = 0;
            foreach(var 关卡记录 in warRecord.关卡记录列表)
            {
                关卡 关 = mWar.获取关卡(关卡记录.编号);

                if (关 != null)
                {
                    if (关.关卡类型 == 0)
                    {
                        if (关卡记录.胜利次数 >= 关.完成所需通关次数)
                        {
                            当前关卡通关数 += 关.完成所需通关次数;
                        }
                        else
                        {
                            当前关卡通关数 += 关卡记录.胜利次数;
                        }

                    }
                    else
                    {
                        当前关卡通关数 += 关卡记录.胜利次数;
                    }
                }
                
            }
            TextProgress.text = string.Format("<color=#ffffff>{0}/{1}</color>", 当前关卡通关数, mWar.总挑战数);
            ImageProgressBG.gameObject.SetActive(true);
            ImageBG.material = null;
            warStatus = 战役状态.已解锁;
            ShowLock(false);
        }
    }

    public enum 战役状态 { 未解锁, 已解锁, 已解锁需购买 }

}
