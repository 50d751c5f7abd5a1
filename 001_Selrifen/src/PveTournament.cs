/*
 * Drives the star-ocean expedition screen through one static instance, handling events registered
 * in Awake and Start and removed in OnDestroy. Protobuf handlers for refresh, challenge reply and
 * battle result update Player data and oceanStarSystem. 刷新星海 then redraws the difficulty
 * background, the title and each PveTourItem from CurStarOceanLevelMap. 显示关卡信息 fills the stage
 * panel with boss icons, race icons and the reward, and stores the stage id that 请求进入战斗 sends
 * after checking the deck. A win recorded by the result handler is consumed the next time GetAward
 * opens the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;
using ProtoBuf;
using System;
using System.Linq;
using DG.Tweening;

public class PveTournament : MonoBehaviour
{
	public List<PveTourItem> mapList = new List<PveTourItem> ();
	private List<UnityEngine.UI.Image> raceIconList = new List<UnityEngine.UI.Image> ();
	private List<GameObject> tipRaceIconLis = new List<GameObject> ();
	private List<GameObject> listOldBossImages = new List<GameObject> ();

	public GameObject PrefabPveTourMap, PrefabPve;

	public GameObject PveTourCanvas;
	public GameObject RuleObj;
	public Text 星海规则;

	public Transform Content;

	public RectTransform RaceContent;  //玩家拥有种族图标的容器
	public RectTransform TipRaceContent;  //玩家拥有种族toptip图标的容器

	public Image titleBg;//标题背景  用于添加关卡boss信息

	public GameObject prefabTourBossIcon;

	public BattleDeck battleDeck;

	public Text battleNameText;
    public GameObject goBattleDesc;
    public Image battleAwardIcon;
	public  Text battleAwardText;
	public Image bonusIcon;
	public GameObject TipObj;//提示配置界面
	public bool isPlayUnlockEffect;
	public float iUnlockMoveX;
	private int battleIndex = -1;
	/// <summary>
	/// Assigned in Awake, so it points to the most recently woken instance.
	/// </summary>
	private static PveTournament _Instance = null;

    private List<int> RaceList;  //玩家拥有的种族列表


	public static PveTournament Instance { get { return _Instance; } }
	//战斗完成 盖奖励
	public GameObject goBonus;
	public Text AwardNumText;
	private UICardCommonForm CardIcon;
	public GameObject CardInfoObj;


	private bool isRefresh = false;

	#region  星海
	public Text 星海难度名称;
	public Image 普通星海背景,噩梦星海背景,地狱星海背景;
	public Text 刷新时间说明;
	/// <summary>
	/// Set on a win by the result handler, then read and reset by GetAward to decide whether the
	/// bonus panel shows instead of a redraw.
	/// </summary>
	private bool 是否胜利 = false;
	private bool 是否全部通关=false;
	public Transform DeckContent;

	private string 当前关卡ID;
	public GameObject 失败后界面;

	public GameObject 种族物体1;
	public GameObject 种族物体2;
	public Image 种族图标1;
	public Image 种族图标2;

	#endregion
	void Awake()
	{
		_Instance = this;
		刷新时间说明.text=LanguageTool.GetTextByKey("星海刷新时间");
		EventManager.Instance.RegisterEventHandle(UIEventDefine.UIStarOceanRefresh,刷新星海);
		EventManager.Instance.RegisterEventHandle(UIEventDefine.UIStarOceanUnlock, 显示通关提示);
		// Lets GameMain close this canvas before a battle starts. It is assigned again when a
		// challenge request succeeds.
		GameMain.Instance.battleBeforeCallback = GoBattleCloseFace;
	}

	void OnDestroy()
	{
		EventManager.Instance.UnRegisterEventHandle(UIEventDefine.UIStarOceanRefresh ,刷新星海);
		EventManager.Instance.UnRegisterEventHandle(UIEventDefine.UIStarOceanUnlock, 显示通关提示);
		EventManager.Instance.UnRegisterEventHandle(UIEventDefine.PlayerDataRefresh, 重连刷新星海);
	}

	/// <summary>
	/// Stores the new difficulty and stage table before redrawing. The notice appears only while
	/// the canvas is visible, but the data is updated either way.
	/// </summary>
	private void 消息处理_星海刷新(MemoryStream data)
	{
		var _整点刷新 = Serializer.Deserialize<远征星海刷新>(data);
		GameCenter.oceanStarSystem.CurStarOceanDifficultyLevel = _整点刷新.本次难度;
		Player.玩家数据.本次星海关卡表 = _整点刷新.关卡表;
		刷新星海();
		if (PveTourCanvas.activeSelf)
		{
			MessageBox.ShowMessage("提示", "星海已刷新");
		}
	}
	// Use this for initialization
	void Start()
	{
		EventManager.Instance.RegisterEventHandle(UIEventDefine.PlayerDataRefresh,重连刷新星海);
		星海规则.text = LanguageTool.GetTextByKey("远征星海规则");
	}

	public void 消息处理_远征星海结果(MemoryStream ms)
	{
		// The attempt counter rises before deserializing, so losses count too.
		Player.玩家数据.总挑战次数++;
		var _远征星海结果 = Serializer.Deserialize<消息_远征星海结果>(ms);
		if (_远征星海结果.是否获胜)
		{
			Player.RefreshCardsWinRecord();
			是否胜利 = true;
			Player.玩家数据.远征星海胜场数++;
			Player.玩家数据.总获胜次数++;
			Player.增加粉尘(_远征星海结果.奖励数量);
			// With a positive dust ratio the text comes from Player's formatter. Otherwise the
			// plain amount is shown, e.g. a reward of 30 gives "+30".
			if (Player.粉尘收益比例 > 0)
			{
				string itemcountstr = Player.显示粉尘文本(_远征星海结果.奖励数量);

				AwardNumText.text = itemcountstr;
			}
			else
			{
				string itemcountstr = UITool.拼接字符串("+",_远征星海结果.奖励数量.ToString());
				AwardNumText.text = itemcountstr;
			}
			// A win counts toward today only when its batch matches the last refresh day. When
			// today's clears reach the stage count (e.g. 5 of 5), the counter for the current
			// difficulty rises. A normal, nightmare or hell difficulty each has its own counter.
			if (_远征星海结果.星海批次 == Player.玩家数据.远征星海上次刷新日)
			{
				Player.玩家数据.星海今日通关数++;
				if(Player.玩家数据.星海今日通关数==GameCenter.oceanStarSystem.CurStarOceanLevelMap.Count)
				{
					是否全部通关 = true;
					switch(GameCenter.oceanStarSystem.CurStarOceanDifficultyLevel)
					{
					case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Normal:
						Player.玩家数据.普通星海通关次数++;
						break;
					case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Nightmare:
						Player.玩家数据.噩梦星海通关次数++;
						break;
					case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Hell:
						Player.玩家数据.地狱星海通关次数++;
						break;			
					}
				}
			}
			else
			{
				是否全部通关 = false;
			}

		}
		else 
		{
			是否全部通关 = false;
			是否胜利 = false;
			// Losses from an older batch change only the flags. For the current batch, each failed
			// race other than -1 gets its icon shown and is added to the unusable list. The row
			// for a race of -1 is hidden.
			if (_远征星海结果.星海批次 == Player.玩家数据.远征星海上次刷新日)
			{
				if (_远征星海结果.失败种族1 != -1)
				{
					种族图标1.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + _远征星海结果.失败种族1 +"_L");
					Player.玩家数据.远征星海无法使用的种族.Add(_远征星海结果.失败种族1);
				}	
				种族物体1.SetActive(_远征星海结果.失败种族1 == -1 ?false :true);
				if (_远征星海结果.失败种族2 != -1)
				{
					种族图标2.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + _远征星海结果.失败种族2+"_L");
					Player.玩家数据.远征星海无法使用的种族.Add(_远征星海结果.失败种族2);
				}
				种族物体2.SetActive(_远征星海结果.失败种族2 == -1 ?false :true);
				失败后界面.SetActive(true);
				刷新星海();
			}
		}
	}

	//进入活动界面 领取今天的战斗结果

	public void GetAward()
	{
		// Re-registers the back action and close callback before showing the canvas. A pending win
		// shows the bonus and skips the redraw. Otherwise the stages redraw and any pending unlock
		// effect plays.
		Launcher.SetBackAction(BackBtnOnClick);
		EventManager.Instance.UnRegisterType(UIEventDefine.CloseMainForm);
		UITool.RegisterCurrentForm(GoBattleCloseFace);
		SceneTournament.Instance.隐藏赛事界面();
		PveTourCanvas.SetActive(true);
		if(是否胜利)
		{
			goBonus.SetActive(true);
			是否胜利=false;
		}
		else
		{
			goBonus.SetActive(false);
			刷新星海();
			if (isPlayUnlockEffect)
			{
                UnlockItem();

            }
		}
	}

	private void 刷新星海()
	{
		远征星海 当前星 = null;
		// At most one background matches. If the level matches no case, all three start disabled
		// and the default branch turns the normal one back on.
		普通星海背景.enabled = GameCenter.oceanStarSystem.CurStarOceanDifficultyLevel==StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Normal;
		噩梦星海背景.enabled = GameCenter.oceanStarSystem.CurStarOceanDifficultyLevel==StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Nightmare;
		地狱星海背景.enabled = GameCenter.oceanStarSystem.CurStarOceanDifficultyLevel==StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Hell;

		switch(GameCenter.oceanStarSystem.CurStarOceanDifficultyLevel)
		{
		case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Normal:
			星海难度名称.text = LanguageTool.GetTextByKey("蔚 蓝 星 海");
			当前星 = GameDatas.普通远征星海信息;
			break;
		case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Hell:
			星海难度名称.text = LanguageTool.GetTextByKey("地 狱 星 海");
			当前星 = GameDatas.地狱远征星海信息;
			break;
		case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Nightmare:
			星海难度名称.text = LanguageTool.GetTextByKey("噩 梦 星 海");
			当前星 = GameDatas.噩梦远征星海信息;
			break;
		default:
			普通星海背景.enabled=true;
			break;
			
		}



		
		// mapList is indexed in step with CurStarOceanLevelMap, so it needs at least as many
		// items. Ids missing from the library container are skipped, and their items keep their
		// previous content.
		for (int i = 0; i < GameCenter.oceanStarSystem.CurStarOceanLevelMap.Count;i++)
		{
			string id = GameCenter.oceanStarSystem.CurStarOceanLevelMap[i];
			
			if(SrcFactory.t_oceanlibraryContainer.GetBean(id)== null)
			{
				continue;
			}
			mapList[i].Refresh(i,id);
			
		}
		
	}

	public void 重连刷新星海()
	{
		// Reacts to reconnect data refreshes only while the screen is actually visible.
		if (PveTourCanvas.activeInHierarchy == false)
		{
			return;
		}
		刷新星海();
	}

	public void 显示关卡信息(string starOceanID, int 编号)
	{
		T_oceanlibraryBean 星海 = SrcFactory.t_oceanlibraryContainer.GetBean(starOceanID);
		// An unknown id returns before any state changes, so the previous stage stays selected.
		if (星海 == null)
		{
			return;
		}

		当前关卡ID = starOceanID;
		battleNameText.text = (LanguageTool.GetTextByKey(星海.Name));
		battleIndex = 编号;

		//刷新Boss信息
		foreach (GameObject images in listOldBossImages)
		{
			Destroy(images);
		}
		listOldBossImages.Clear();
		int i = 0;
		// Picture is parsed as a JSON array of card ids, and non-positive entries are skipped. i
		// counts only placed icons, so x runs -200, 0, 200 and so on.
		if (星海.Picture != null && 星海.Picture != string.Empty)
		{
			JSONArray arr2 = JSON.Parse(星海.Picture).AsArray;
			for (int j = 0; j < arr2.Count; j++)
			{
				if (Convert.ToInt32(arr2[j].Value) <= 0)
				{
					continue;
				}
				GameObject temp = AddBossIcon(titleBg.transform, Convert.ToInt32(arr2[j].Value), i * 200 - 200, 0);
				temp.transform.SetAsLastSibling();
				listOldBossImages.Add(temp);
				i++;
			}
		}

		//种族
		RaceList = Player.获得玩家拥有种族();
		// Both branches give the same y of -40.
		RaceContent.anchoredPosition = RaceList.Count > 8 ? new Vector2(RaceContent.anchoredPosition.x, -40) : new Vector2(RaceContent.anchoredPosition.x, -40);
   
		// The icons are rebuilt when fewer than RaceList.Count-1 exist, when any race is
		// forbidden, or when isRefresh is set. raceIconList and tipRaceIconLis are always filled
		// in pairs, which lets one index destroy both.
		if (raceIconList.Count < RaceList.Count-1 || GameCenter.oceanStarSystem.ForbiddenRaces.Count>0 || isRefresh) //防止玩家刚登录时无种族图标显示
		{
			for (int i1 = 0; i1 < raceIconList.Count; i1++)
			{
				Destroy(raceIconList[i1].gameObject);
				Destroy(tipRaceIconLis[i1].gameObject);
			}
			raceIconList.Clear();
            tipRaceIconLis.Clear();
            // Negative race ids are skipped. This pass adds the allowed races first.
            for (int i1 = 0; i1 < RaceList.Count; i1++)
			{
				if (RaceList[i1] >= 0 && !GameCenter.oceanStarSystem.ForbiddenRaces.Contains(RaceList[i1]))
				{
					GameObject go = new GameObject();
					go.transform.SetParent(RaceContent);
					UnityEngine.UI.Image image = go.AddComponent<UnityEngine.UI.Image>();
					raceIconList.Add(image);
					image.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + RaceList[i1] + "_L");
					// The tip copy is cloned before SetNativeSize, so only the main icon is
					// resized to its sprite.
					GameObject t = Instantiate(image.gameObject);
					t.transform.SetParent(TipRaceContent);
					t.transform.localScale = Vector2.one * 0.75f;
					image.SetNativeSize();
					go.transform.localScale = Vector2.one * 0.75f;
					tipRaceIconLis.Add(t);
				}
			}



			// Forbidden races go after the allowed ones and are greyed with the DisColor material.
			for (int i1 = 0; i1 < RaceList.Count; i1++)
			{
				if (RaceList[i1] >= 0 && GameCenter.oceanStarSystem.ForbiddenRaces.Contains(RaceList[i1]))
				{
					GameObject go = new GameObject();
					go.transform.SetParent(RaceContent);
					UnityEngine.UI.Image image = go.AddComponent<UnityEngine.UI.Image>();
					raceIconList.Add(image);
					image.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + RaceList[i1] + "_L");
					image.material = UITool.DisColor;
					GameObject t = Instantiate(image.gameObject);
					t.transform.SetParent(TipRaceContent);
					t.transform.localScale = Vector2.one * 0.75f;
					image.SetNativeSize();
					go.transform.localScale = Vector2.one * 0.75f;
					tipRaceIconLis.Add(t);
				}
			}
		}
		
       
        isRefresh = false;

        // Reward is read as an array of arrays, and the text shows the second element of the first
        // entry. For example, [["a","20"]] shows "X20".
        JSONArray arr = JSON.Parse(星海.Reward).AsArray;
		battleAwardText.text = ("X" + arr[0][1].Value);
		goBattleDesc.SetActive(true);
	}
	public void 消息处理_挑战远征星海(MemoryStream ms)
	{
		MessageTipControl.Instance.EndLoading();
		var _新建房间 = Serializer.Deserialize<请求挑战星海结果枚举>(ms);
		// Ends the loading indicator started by 请求进入战斗. On failure the message shows the enum
		// name.
		if (_新建房间 == 请求挑战星海结果枚举.成功)
		{
			GameMainSystem.战斗前页面 = 战斗前页面类型.星海;
			GameMain.Instance.battleBeforeCallback = GoBattleCloseFace;
		}
		else
		{
			MessageBox.ShowMessage("提示", "请求挑战星海结果_" + _新建房间.ToString());
		}
	}

	public void GoBattleCloseFace()
	{
		PveTourCanvas.SetActive(false);
        goBattleDesc.SetActive(false);

    }

	public void 显示通关提示()
	{
		if(goBonus)goBonus.SetActive(false);
		// Once WinTimes equals the stage count, the normal and nightmare levels announce the next
		// gate. Hell shows nothing.
		if (GameCenter.oceanStarSystem.WinTimes == GameCenter.oceanStarSystem.CurStarOceanLevelMap.Count)
		{
			switch(GameCenter.oceanStarSystem.CurStarOceanDifficultyLevel)
			{
			case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Normal:
				MessageBox.ShowMessage("提示", LanguageTool.GetTextByKey("前往噩梦星海的大门将于明日开启"));
				break;
			case StarOceanDifficultyLevelEnum.StarOceanDifficultyLevel_Nightmare:
				MessageBox.ShowMessage("提示", LanguageTool.GetTextByKey("前往地狱星海的大门将于明日开启"));
				break;
			}
			
		}
		刷新星海();
		if (isPlayUnlockEffect)
		{

            UnlockItem();
		}
	}

    public void UnlockItem()
    {
        // The flag is cleared first, so the effect plays once until something sets it again.
        if (isPlayUnlockEffect)
        {
            isPlayUnlockEffect = false;

            foreach (PveTourItem item in mapList)
            {
                 item.PlayUnlockEffect(0.2f);
            }
        }
    }

    //请求进入战斗
    public void 请求进入战斗()
	{
		// The deck must have exactly DeckMaxNum cards, and its second race must be positive.
		// Neither race may be forbidden, otherwise TipObj opens.
		if (battleDeck.deck.Deck.Count != CardSystem.DeckMaxNum)
		{
			MessageBox.ShowMessage("提示", "参战卡组数量不足");
			return;
		}
		else if (battleDeck.deck.种族2 <= 0 || GameCenter.oceanStarSystem.ForbiddenRaces.Contains(battleDeck.deck.种族1) || GameCenter.oceanStarSystem.ForbiddenRaces.Contains(battleDeck.deck.种族2))
		{
			TipObj.SetActive(true);
			return;
		}
		else
		{
			// The request sends the GroupId of the player's current deck slot and the stage id
			// stored by 显示关卡信息.
			GameCenter.oceanStarSystem.SendChallengeStarOcean(Player.PlayerData.DeckList[Player.当前套牌编号].GroupId, 当前关卡ID);
			MessageTipControl.Instance.BeginLoading();
		}
	}

	public void BackBtnOnClick()
	{
		// Clears the back action registered by GetAward.
		Launcher.SetBackAction(null);
		PveTourCanvas.SetActive(false);
		SceneTournament.Instance.ShowTournamentList();
	}

	public void ShowRule()
	{
		RuleObj.SetActive(true);
		UITool.RegisterCurrentForm(CloseRule);
	}

	public void CloseRule()
	{
		RuleObj.SetActive(false);
	}

	public void ShowDeck()
	{
		GameMain.Instance.ShowCardManagerUI(SceneTournament.Instance.canvas.transform.parent.gameObject);
	}

	public void ShowDeckList()
	{
		GameMain.Instance.ShowDeckList(DeckContent, null);
	}

	/// <summary>
	/// Creates a boss icon for the card, parents it at unit scale, and places it at the given local
	/// position.
	/// </summary>
	public GameObject AddBossIcon(Transform parent, int card_id, float x, float y)
	{
		GameObject bossIcon = Instantiate(prefabTourBossIcon);
		TourIcon iconBoss = bossIcon.GetComponent<TourIcon>();
		iconBoss.RefreshCard(card_id);
		bossIcon.transform.SetParent(parent);
		bossIcon.transform.localScale = Vector3.one;
		bossIcon.transform.localPosition = new Vector2(x, y);
		return bossIcon;
	}

	void Update()
	{   //用手指点击任意位置  容纳界面隐藏
        // Hides the card info whenever no finger touches the screen, so it stays visible only
        // while touched.
        if (CardInfoObj.gameObject.activeInHierarchy && Input.touchCount == 0)
        {
            CardInfoObj.SetActive(false);
        }
    }
}
