/*
 * Runs a deck-editing screen for a box of cards, copying the system's NewCardsInBox and CardsInBox
 * into the working lists 临时弃牌区 and 临时卡组区 and rebuilding the new-card row and the race-grouped deck
 * view from them. Drags from either row go through a DargType state machine that Update advances
 * each frame. DropToDeck and DropToNew move card IDs between the working lists and record the net
 * change in CardsAddToBox and CardsRemove. Opening, saving and refreshing are sent as requests,
 * and events registered in Awake (and removed in OnDestroy) bring the results back. While 动画中 is
 * set by the open and auto-place coroutines, drag begin and end handlers ignore input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BoxDeckbd : MonoBehaviour
{
	#region 界面UI
	public BoxTour 流星拳赛界面;
	public Text 剩余包数;
	public HorizontalLayoutGroup 新牌区;
	public Button 开启按钮;
	public Button 确定换卡按钮;
	public Button 返回按钮;
	public Button 自动放入按钮;
	public GameObject 下包预测;
	public Image 下包种族;
	public Animator 魔盒动画;
	public Image[] 种族图标;
	public Text[] 种族数量;
	public Text 种族惩罚;
	public Text 卡组数量;
	public Text 平均费用;
	public Toggle 折叠显示;
	public HorizontalLayoutGroup 卡组区;
	public GameObject 卡牌物体预制件;
	public GameObject 种族框体;
	/// <summary>
	/// Pointer position from the previous frame while scrolling, so each frame scrolls by only the
	/// new horizontal delta.
	/// </summary>
	private Vector2 lastpos;
	/// <summary>
	/// Averaged scroll speed that keeps the deck moving after release, shrinking by 0.7 each idle
	/// frame.
	/// </summary>
	private float 惯性;
	/// <summary>
	/// 卡组RECT is the scrolling deck content and ViewRect its parent viewport, whose widths set the
	/// scroll limits.
	/// </summary>
	private RectTransform 卡组RECT;
	private RectTransform ViewRect;
	/// <summary>
	/// Last sprite requested for the next-pack race, compared by reference so the change tween
	/// plays only when the prediction actually changes.
	/// </summary>
	private Sprite 下包种族精灵;
	public TweenScale 种族预测变化;
	public GameObject 卡组高亮区;
	#endregion
	#region 变量
	/// <summary>
	/// Pool of new-card slots, grown on demand and never shrunk; slots beyond the current count are
	/// hidden.
	/// </summary>
	public List<BoxDeckCardCtl> 新牌列表 = new List<BoxDeckCardCtl>();
	/// <summary>
	/// One column per race, excluding none and 无, built once in Awake and shown or hidden by 刷新卡组.
	/// </summary>
	private Dictionary<种族枚举, BoxRaceDeckList> RaceDeckDic = new Dictionary<种族枚举, BoxRaceDeckList>();
	/// <summary>
	/// Pointer position when a drag began, used for the 40-pixel threshold that classifies a
	/// deck-card drag.
	/// </summary>
	private Vector2 stpos;
	private DargType dtype;
	private BoxDeckCardCtl 拖动新卡;
	public UICardCommonForm 拖动假卡牌;
	public TweenScale 卡组数量文本缩放;
	public TweenScale 种族惩罚文本缩放;
	public GameObject 新卡区高亮;
	/// <summary>
	/// Up to the last five per-frame scroll deltas taken while inside the limits, averaged into 惯性
	/// once dragging stops.
	/// </summary>
	private List<float> 滚动惯性 = new List<float>();
	/// <summary>
	/// 卡组刚拖动 is an undecided press on a deck card that becomes 卡组替换 or 卡组滚动条 once the pointer moves
	/// far enough.
	/// </summary>
	enum DargType
	{
		无,
		新卡拖动,
		卡组刚拖动,
		卡组替换,
		卡组滚动条,
	}
	private BoxDeckCardCtl 拖动卡组中卡牌;

	/// <summary>
	/// Working copies that drags edit; the system lists change only through save requests or the
	/// auto-place coroutine.
	/// </summary>
	private List<int> 临时弃牌区 = new List<int>();
	private List<int> 临时卡组区 = new List<int>();
	private bool 动画中;

	public GameObject 魔盒中心点;
	public GameObject 教学物体;
	#endregion

	private void Awake()
	{
		// Card used as the drag visual; with raycastTarget off, its image does not block raycasts
		// to whatever lies under the pointer.
		拖动假卡牌 = UITool.生成对象(CustomResources.GetPrefabByName("UI/CardManager/UICardCommonForm"), transform.Find("Back 1 1")).GetComponent<UICardCommonForm>();
		拖动假卡牌.transform.Find("Bg/bg").GetComponent<Image>().raycastTarget = false;
		开启按钮.onClick.AddListener(开启Click);
		确定换卡按钮.onClick.AddListener(确定Click);
		自动放入按钮.onClick.AddListener(自动放入Click);
		返回按钮.onClick.AddListener(Back);
		折叠显示.onValueChanged.AddListener(折叠显示切换);
		卡组RECT = 卡组区.transform as RectTransform;
		ViewRect = 卡组RECT.parent as RectTransform;
		for (int i = 0; i < 种族图标.Length; i++)
		{
			种族图标[i].sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + i + "_L");

		}
		// Four slots are created up front; 刷新新卡牌 adds more if more new cards are present.
		for (int i = 0; i < 4; i++)
		{
			var script = UITool.生成对象(CustomResources.GetPrefabByName("UI/BoxCardItem"), 新牌区.transform);
			script.transform.localScale = Vector3.one * 0.65f;
			BoxDeckCardCtl ctl = script.GetComponent<BoxDeckCardCtl>();
			新牌列表.Add(ctl);
		}
		foreach (var item in 新牌列表)
		{
			item.gameObject.SetActive(false);
			item.OnBeginDarg += 新卡BeginDarg;
			item.OnEndDarg += 新卡EndDarg;
		}
		拖动假卡牌.gameObject.SetActive(false);
		// The column sprite uses the race's integer value, the same index scheme as 种族图标.
		foreach (种族枚举 value in Enum.GetValues(typeof(种族枚举)))
		{
			if (value == 种族枚举.none || value == 种族枚举.无)
			{
				continue;
			}

			var item = Instantiate(种族框体, 卡组RECT);
			var raceitem = item.GetComponent<BoxRaceDeckList>();
			raceitem.RaceIcon.sprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + (int)value + "_L");
			RaceDeckDic.Add(value, raceitem);
			item.SetActive(false);
		}

		Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIMagicBoxSave, 等待保存卡组反馈);
		Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIMagicBoxOpen, OpenMagicBoxAnimation);
		Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIMagicBoxRefresh, 整体刷新);
	}

	private void OnDestroy()
	{
		Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIMagicBoxSave, 等待保存卡组反馈);
		Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIMagicBoxOpen, OpenMagicBoxAnimation);
		Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIMagicBoxRefresh, 整体刷新);
	}

	private void 折叠显示切换(bool arg0)
	{
		foreach (var item in RaceDeckDic.Values)
		{
			// A spacing of -140 makes cards in a column overlap; the scroll is then reset because
			// the content width changes.
			item.layout.spacing = 折叠显示.isOn ? -140 : 0;
		}
		卡组滚动条move(0);
		卡组RECT.anchoredPosition = Vector2.zero;
	}

	private void Update()
	{
		// With the button up, or no touch on mobile, any drag still recorded is ended here; both
		// end handlers return at once when nothing is being dragged.
		if (!Input.GetMouseButton(0) || Application.isMobilePlatform && Input.touchCount == 0)
		{
			if (拖动新卡 != null)
			{
				新卡EndDarg(null);
			}
			if (拖动卡组中卡牌 != null)
			{
				套牌卡EndDarg(null);
			}
		}

		switch (dtype)
		{
			case DargType.新卡拖动:
				拖动假卡牌.transform.position = Input.mousePosition;
				break;
			case DargType.卡组替换:
				拖动假卡牌.transform.position = Input.mousePosition;
				break;
			// An upward move over 40 pixels wins when new cards exist and becomes a replace drag;
			// otherwise a sideways move over 40 starts scrolling, e.g. moving 45 right applies
			// that 45 immediately.
			case DargType.卡组刚拖动:
				{
					Vector2 vector3 = Input.mousePosition;
					Vector2 dvec = vector3 - stpos;
					if (dvec.y > 40 && GameCenter.magicBoxSystem.NewCardsInBox.Count > 0)//往上拖
					{
						dtype = DargType.卡组替换;
						拖动假卡牌.transform.position = Input.mousePosition;
						新卡区高亮.SetActive(true);
						// The deck card is hidden only now, because 套牌卡BeginDarg does not know yet
						// whether the press is a replace or a scroll.
						拖动卡组中卡牌.card.gameObject.SetActive(false);
						拖动假卡牌.gameObject.SetActive(true);
					}
					else if (Math.Abs(dvec.x) > 40)
					{
						dtype = DargType.卡组滚动条;
						卡组滚动条move(dvec.x);
						lastpos = vector3;
					}
					break;
				}
			case DargType.卡组滚动条:
				{
					Vector2 vector3 = Input.mousePosition;
					float dvec = (vector3 - lastpos).x;
					卡组滚动条move(dvec);
					lastpos = vector3;
					break;
				}
			// When idle, any buffered deltas are averaged once and then decayed, e.g. an average
			// of 10 scrolls 7, then 4.9, then 3.43; each moved value is buffered again and
			// re-averaged on the next frame.
			case DargType.无:
				{
					if (滚动惯性.Count != 0)
					{
						惯性 = 0;
						for (int i = 0; i < 滚动惯性.Count; i++)
						{
							惯性 += 滚动惯性[i];
						}
						惯性 /= 滚动惯性.Count;
						滚动惯性.Clear();
					}
					if (惯性 != 0)
					{
						惯性 *= 0.7f;
						卡组滚动条move(惯性);
						if (Mathf.Abs(惯性) < 0.01f)
						{
							惯性 = 0;
						}
					}
				}
				break;
			default:
				break;
		}
	}

	private void 卡组滚动条move(float x)
	{
		卡组RECT.anchoredPosition += Vector2.right * x;
		// a and b measure how far the content edges overshoot; with the viewport at x 0, width
		// 1000 and content width 1600, x may range from -300 to 300.
		float a = ViewRect.anchoredPosition.x - (卡组RECT.anchoredPosition.x - 卡组RECT.rect.width / 2 + ViewRect.rect.width / 2);
		float b = ViewRect.anchoredPosition.x - (卡组RECT.anchoredPosition.x + 卡组RECT.rect.width / 2 - ViewRect.rect.width / 2);
		// Both conditions hold when the content is narrower than the viewport, so it is centred;
		// e.g. at x 350, a is -50 and pulls x back to 300.
		if (a < 0 && b > 0)
		{
			卡组RECT.anchoredPosition = Vector2.zero;
			滚动惯性.Clear();
		}
		else if (a < 0)
		{
			卡组RECT.anchoredPosition += Vector2.right * a;
			滚动惯性.Clear();
		}
		else if (b > 0)
		{
			卡组RECT.anchoredPosition += Vector2.right * b;
			滚动惯性.Clear();
		}
		else
		{
			滚动惯性.Add(x);
			if (滚动惯性.Count > 5)
			{
				滚动惯性.RemoveAt(0);
			}
		}

	}

	public void Open()
	{
		gameObject.SetActive(true);
		// Also registers Back as the back action, which Back clears again.
		整体刷新();

		Launcher.SetBackAction(Back);
	}

	private void 整体刷新()
	{
		// Rebuilds the working lists from the system, discarding unsaved edits.
		临时弃牌区 = new List<int>(GameCenter.magicBoxSystem.NewCardsInBox);
		临时卡组区 = new List<int>(GameCenter.magicBoxSystem.CardsInBox);
		刷新卡组();
		刷新魔盒区();
		确定换卡按钮.interactable = GameCenter.magicBoxSystem.NewCardsInBox.Count > 0;
	}

	private void 刷新魔盒区()
	{
		Sprite sp = null;
		// Remaining packs is 可开包数 minus OpenBoxCount; a null sprite hides the prediction icon.
		if (GameCenter.magicBoxSystem.NextRace >= 0 && GameDatas.clientGameData.流星拳赛相关.可开包数 - GameCenter.magicBoxSystem.OpenBoxCount > 0)
		{
			sp = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + GameCenter.magicBoxSystem.NextRace + "_L");

		}
		if (sp != 下包种族精灵)
		{
			下包种族精灵 = sp;
			StartCoroutine(种族预测变化动画(sp));
		}
		确定换卡按钮.interactable = GameCenter.magicBoxSystem.NewCardsInBox.Count > 0;

		// Chooses among three states: no new cards with packs left shows the open button; none
		// left at exactly zero shows only Back; otherwise Confirm shows.
		if (GameCenter.magicBoxSystem.NewCardsInBox.Count == 0 && GameDatas.clientGameData.流星拳赛相关.可开包数 - GameCenter.magicBoxSystem.OpenBoxCount > 0)
		{
			魔盒动画.Play("nom");
			魔盒动画.SetBool("open", false);
			开启按钮.gameObject.SetActive(true);
			确定换卡按钮.gameObject.SetActive(false);
			返回按钮.gameObject.SetActive(false);
			自动放入按钮.gameObject.SetActive(false);
		}
		else if (GameCenter.magicBoxSystem.NewCardsInBox.Count == 0 && GameDatas.clientGameData.流星拳赛相关.可开包数 - GameCenter.magicBoxSystem.OpenBoxCount == 0)
		{
			魔盒动画.Play("hide");
			魔盒动画.SetBool("open", true);
			返回按钮.gameObject.SetActive(true);
			确定换卡按钮.gameObject.SetActive(false);
			开启按钮.gameObject.SetActive(false);
			自动放入按钮.gameObject.SetActive(false);
		}
		else
		{
			魔盒动画.Play("hide");
			魔盒动画.SetBool("open", true);
			确定换卡按钮.gameObject.SetActive(true);
			自动放入按钮.gameObject.SetActive(false);
			开启按钮.gameObject.SetActive(false);
			返回按钮.gameObject.SetActive(false);
		}
		// With new cards pending and fewer than 20 cards in the system deck, auto-place replaces
		// Confirm.
		if (GameCenter.magicBoxSystem.NewCardsInBox.Count > 0 &&
			GameCenter.magicBoxSystem.CardsInBox.Count < 20)
		{
			确定换卡按钮.gameObject.SetActive(false);
			自动放入按钮.gameObject.SetActive(true);
		}

		刷新新卡牌();
		// For example, 可开包数 5 and OpenBoxCount 2 give "3/5".
		剩余包数.text = string.Format("{0}/{1}", GameDatas.clientGameData.流星拳赛相关.可开包数 - GameCenter.magicBoxSystem.OpenBoxCount, GameDatas.clientGameData.流星拳赛相关.可开包数);
	}

	private IEnumerator 种族预测变化动画(Sprite sp)
	{
		种族预测变化.enabled = true;
		种族预测变化.ResetToBeginning();
		种族预测变化.PlayForward();
		// The sprite is swapped 0.4 seconds into the tween.
		yield return new WaitForSeconds(0.4f);
		下包种族.sprite = sp;
		下包种族.enabled = sp != null;
	}

	private void 刷新新卡牌()
	{
		// Slot i shows 临时弃牌区[i]; new slots get the same drag handlers as the ones built in Awake.
		for (int i = 0; i < 临时弃牌区.Count; i++)
		{
			if (新牌列表.Count <= i)
			{
				var script = Instantiate(卡牌物体预制件, 新牌区.transform);
				script.transform.localScale = Vector3.one * 0.65f;
				BoxDeckCardCtl ctl = script.GetComponent<BoxDeckCardCtl>();
				ctl.OnBeginDarg += 新卡BeginDarg;
				ctl.OnEndDarg += 新卡EndDarg;
				新牌列表.Add(ctl);
			}
			新牌列表[i].CardID = 临时弃牌区[i];
			新牌列表[i].card.Refresh(新牌列表[i].CardID);
			新牌列表[i].gameObject.SetActive(true);
			新牌列表[i].card.gameObject.SetActive(true);
		}
		for (int i = 临时弃牌区.Count; i < 新牌列表.Count; i++)
		{
			新牌列表[i].gameObject.SetActive(false);
		}
	}

	private void 新卡EndDarg(BoxDeckCardCtl item)
	{
		// Restores the card hidden by 新卡BeginDarg and hides the drag visual.
		if (拖动新卡 == null || 动画中 || GameCenter.magicBoxSystem.NewCardsInBox.Count == 0)
		{
			return;
		}
		卡组高亮区.SetActive(false);
		dtype = DargType.无;
		拖动新卡.card.gameObject.SetActive(true);
		拖动新卡 = null;
		拖动假卡牌.gameObject.SetActive(false);
	}

	private void 新卡BeginDarg(BoxDeckCardCtl item)
	{
		if (动画中 || GameCenter.magicBoxSystem.NewCardsInBox.Count == 0)
		{
			return;
		}
		stpos = Input.mousePosition;
		dtype = DargType.新卡拖动;
		卡组高亮区.SetActive(true);
		拖动假卡牌.gameObject.SetActive(true);
		拖动假卡牌.Refresh(item.CardID);
		拖动假卡牌.transform.position = stpos;
		拖动新卡 = item;
		// The real card is hidden while the drag visual stands in for it; Update keeps the visual
		// on the pointer.
		拖动新卡.card.gameObject.SetActive(false);
	}

	/// <summary>
	/// Acts only during a new-card drag; List.Remove drops the first matching ID, so duplicate IDs
	/// move one at a time.
	/// </summary>
	public void DropToDeck()
	{
		if (dtype != DargType.新卡拖动)
		{
			return;
		}
		临时弃牌区.Remove(拖动新卡.CardID);
		临时卡组区.Add(拖动新卡.CardID);

		// Records only the net change: a card removed earlier and now returned cancels that
		// removal, leaving both lists as they were.
		if (GameCenter.magicBoxSystem.CardsRemove.Contains(拖动新卡.CardID))
		{
			GameCenter.magicBoxSystem.CardsRemove.Remove(拖动新卡.CardID);
		}
		else
		{
			GameCenter.magicBoxSystem.CardsAddToBox.Add(拖动新卡.CardID);
		}
		刷新卡组();
		刷新魔盒区();
	}
	private int oldcount;
	private int oldraceCount;
	private void 刷新卡组()
	{
		if (临时卡组区 == null)
		{
			临时卡组区 = new List<int>();
		}
		// Groups cards by race key, skipping none and 无, but every card's Cost still counts toward
		// the average.
		Dictionary<int, List<dCard>> races = new Dictionary<int, List<dCard>>();
		int spendNum = 0;
		for (int i = 0; i < 临时卡组区.Count; i++)
		{
			var item = DBtools.GetCardMod(临时卡组区[i]);
			if (item.种族 != 种族枚举.none && item.种族 != 种族枚举.无)
			{
				if (!races.ContainsKey((int)item.种族))
				{
					races.Add((int)item.种族, new List<dCard>());
				}
				races[(int)item.种族].Add(item);
			}
			spendNum += item.Cost;
		}
		// Every column is hidden first, so races no longer present stay hidden.
		foreach (var raceitem in RaceDeckDic)
		{
			raceitem.Value.gameObject.SetActive(false);
		}
		foreach (var race in races)
		{
			var item = RaceDeckDic[(种族枚举)race.Key];
			if (race.Value.Count > 0)
			{
				item.gameObject.SetActive(true);
				// Sort key is rarity times 100 plus cost, so rarity 1 cost 3 (103) comes before
				// rarity 2 cost 0 (200) while costs stay below 100.
				race.Value.Sort((a, b) => { return (int)a.稀有度 * 100 + a.Cost - ((int)b.稀有度 * 100 + b.Cost); });
			}
			for (int i = 0; i < race.Value.Count; i++)
			{
				int cid = race.Value[i].ID;
				if (item.卡组中列表.Count <= i)
				{
					var script = Instantiate(卡牌物体预制件, item.transform);
					script.transform.localScale = Vector3.one * 0.75f;
					BoxDeckCardCtl ctl = script.GetComponent<BoxDeckCardCtl>();
					ctl.OnBeginDarg += 套牌卡BeginDarg;
					ctl.OnEndDarg += 套牌卡EndDarg;
					item.卡组中列表.Add(ctl);
				}
				item.卡组中列表[i].CardID = cid;
				item.卡组中列表[i].card.Refresh(cid);
				item.卡组中列表[i].gameObject.SetActive(true);
			}
			for (int i = race.Value.Count; i < item.卡组中列表.Count; i++)
			{
				item.卡组中列表[i].gameObject.SetActive(false);
			}
		}

		for (int i = 0; i < 种族图标.Length; i++)
		{
			// Icon index i is matched to the race's integer value, and its count text is set only
			// when that race is present.
			种族图标[i].gameObject.SetActive(races.ContainsKey(i));
			if (种族图标[i].gameObject.activeSelf)
			{
				种族数量[i].text = races[i].Count.ToString();
			}
		}

		// Text and tween update only when the count changed; any count other than 20 is red, e.g.
		// 19 shows a red "19/20".
		if (临时卡组区.Count != oldcount)
		{
			oldcount = 临时卡组区.Count;
			if (临时卡组区.Count != 20)
			{
				卡组数量.text = string.Format("<color=#ff6262>{0}</color>/20", 临时卡组区.Count);
			}
			else
			{
				卡组数量.text = string.Format("{0}/20", 临时卡组区.Count);
			}
			卡组数量文本缩放.gameObject.SetActive(true);
			卡组数量文本缩放.Play(true);
		}

		// A total cost of 70 over 20 cards shows "3.5"; a zero total shows "0" and avoids dividing
		// by an empty deck.
		if (spendNum != 0)
		{
			平均费用.text = ((float)spendNum / (float)临时卡组区.Count).ToString("f1");
		}
		else
		{
			平均费用.text = "0";
		}

		// Three or more races look up a key built from the count, e.g. 3 races gives "3种族惩罚"; up
		// to two races clear the text.
		if (races.Count != oldraceCount)
		{
			oldraceCount = races.Count;
			if (races.Count > 2)
			{
				种族惩罚.text = LanguageTool.GetTextByKey(races.Count + "种族惩罚");
			}
			else
			{
				种族惩罚.text = string.Empty;
			}
			种族惩罚文本缩放.gameObject.SetActive(true);
			种族惩罚文本缩放.Play(true);
		}
	}

	private void 套牌卡EndDarg(BoxDeckCardCtl obj)
	{
		if (拖动卡组中卡牌 == null || 动画中)
		{
			return;
		}
		新卡区高亮.SetActive(false);
		dtype = DargType.无;
		拖动卡组中卡牌.card.gameObject.SetActive(true);
		拖动卡组中卡牌 = null;
		拖动假卡牌.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only arms 卡组刚拖动 and preloads the drag visual; Update decides whether the press becomes a
	/// replace or a scroll.
	/// </summary>
	private void 套牌卡BeginDarg(BoxDeckCardCtl obj)
	{
		if (动画中)
		{
			return;
		}
		stpos = Input.mousePosition;
		dtype = DargType.卡组刚拖动;
		拖动假卡牌.Refresh(obj.CardID);
		拖动假卡牌.gameObject.SetActive(false);
		拖动卡组中卡牌 = obj;
	}

	/// <summary>
	/// Mirrors DropToDeck: returning a card added this session cancels the add instead of recording
	/// a removal.
	/// </summary>
	public void DropToNew()
	{
		if (dtype != DargType.卡组替换)
		{
			return;
		}
		临时弃牌区.Add(拖动卡组中卡牌.CardID);
		临时卡组区.Remove(拖动卡组中卡牌.CardID);

		if (GameCenter.magicBoxSystem.CardsAddToBox.Contains(拖动卡组中卡牌.CardID))
		{
			GameCenter.magicBoxSystem.CardsAddToBox.Remove(拖动卡组中卡牌.CardID);
		}
		else
		{
			GameCenter.magicBoxSystem.CardsRemove.Add(拖动卡组中卡牌.CardID);
		}
		刷新卡组();
		刷新魔盒区();
	}

	public void 确定Click()
	{
		// Saving needs exactly 20 cards in the working deck.
		if (临时卡组区.Count != 20)
		{
			MessageBox.ShowMessage("错误", "卡组必须保持20张", MessageBoxButtonChoice.Ok, null, null, string.Empty, string.Empty);
			return;
		}
		// Takes one matching NewCardsInBox entry per discard, so duplicates count; e.g. new [5,7]
		// with discards [7,5] means nothing was swapped and asks first, while discards [5,12] save
		// at once.
		List<int> limitCopy = new List<int>(GameCenter.magicBoxSystem.NewCardsInBox);
		bool fullPush = true;
		for (int i = 0; i < 临时弃牌区.Count; i++)
		{
			if (!limitCopy.Remove(临时弃牌区[i]))
			{
				fullPush = false;
				break;
			}
		}

		if (fullPush)
		{
			MessageBox.ShowMessage("提示", "你确定不替换任何卡牌保存吗？(新卡牌都会被放弃)", MessageBoxButtonChoice.OkAndCancel, 发送保存卡组消息, null, string.Empty, string.Empty);
		}
		else
		{
			发送保存卡组消息();
		}
	}

	private void 发送保存卡组消息()
	{
		MessageTipControl.Instance.BeginLoading();
		// When UIMagicBoxSave fires, 等待保存卡组反馈 closes the box and rebuilds the screen.
		GameCenter.magicBoxSystem.ReuqestSaveBoxCard(GameCenter.magicBoxSystem.CardsRemove, GameCenter.magicBoxSystem.CardsAddToBox);
	}

	public void 自动放入Click()
	{
		StartCoroutine(自动放入卡牌());
	}

	/// <summary>
	/// Blocks drags for 0.4 seconds while each slot animates, then moves every new card into
	/// CardsInBox locally and saves with an empty removal list.
	/// </summary>
	IEnumerator 自动放入卡牌()
	{
		动画中 = true;
		自动放入按钮.gameObject.SetActive(false);
		for (int i = 0; i < 新牌列表.Count; i++)
		{
			新牌列表[i].自动放入();
		}
		yield return new WaitForSeconds(0.4f);
		开启按钮.gameObject.SetActive(true);
		动画中 = false;
		List<int> 新加入卡牌 = new List<int>(GameCenter.magicBoxSystem.NewCardsInBox);
		GameCenter.magicBoxSystem.CardsInBox.AddRange(新加入卡牌);
		GameCenter.magicBoxSystem.NewCardsInBox.Clear();
		GameCenter.magicBoxSystem.ReuqestSaveBoxCard(new List<int>(), 新加入卡牌);
		卡组RECT.anchoredPosition = Vector2.zero;
	}

	private void 等待保存卡组反馈()
	{
		魔盒动画.SetBool("open", false);
		整体刷新();
	}

	public void 开启Click()
	{
		MessageTipControl.Instance.BeginLoading();
		// When UIMagicBoxOpen fires, OpenMagicBoxAnimation plays the opening sequence.
		GameCenter.magicBoxSystem.RequestDrawBoxCard();
	}

	private void OpenMagicBoxAnimation()
	{
		// StartCoroutine cannot run on an inactive object, so the event is ignored while the
		// screen is hidden.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(等待开启魔盒反馈());
		}
	}

	private IEnumerator 等待开启魔盒反馈()
	{
		动画中 = true;
		开启按钮.gameObject.SetActive(false);
		魔盒动画.SetBool("open", true);
		yield return new WaitForSeconds(0.5f);
		// After the lid opens, each visible card flies from 魔盒中心点 with a 0.15-second stagger (slot
		// 3 starts at 0.45 seconds), and the box area refreshes one second later.
		临时弃牌区 = new List<int>(GameCenter.magicBoxSystem.NewCardsInBox);
		刷新新卡牌();
		确定换卡按钮.gameObject.SetActive(false);
		for (int i = 0; i < 新牌列表.Count; i++)
		{
			if (新牌列表[i].gameObject.activeSelf)
			{
				新牌列表[i].获得新卡动画(魔盒中心点.transform.position, i * 0.15f);
			}
		}
		yield return new WaitForSeconds(1);
		刷新魔盒区();
		动画中 = false;
		if (GameCenter.magicBoxSystem.CardsInBox.Count < 20)
		{
			确定换卡按钮.gameObject.SetActive(false);
			自动放入按钮.gameObject.SetActive(true);
		}
		else
		{
			// The tutorial shows once per player name; the PlayerPrefs flag is set before the
			// dialog opens.
			if (PlayerPrefs.GetInt(Player.名称 + "限制赛教学") == 0)
			{
				PlayerPrefs.SetInt(Player.名称 + "限制赛教学", 1);
				MessageBox.ShowMessage("提示", "限制赛_第一次替换卡牌教学说明", MessageBoxButtonChoice.Ok, delegate
				{
					var item = Instantiate(教学物体, transform);
				}, null, string.Empty, string.Empty);
			}
			自动放入按钮.gameObject.SetActive(false);
			确定换卡按钮.gameObject.SetActive(true);
		}
	}

	public void Back()
	{
		Launcher.SetBackAction(null);
		gameObject.SetActive(false);
		// Refreshes the parent screen so it reflects any changes made here.
		流星拳赛界面.刷新();
	}


}

/// <summary>
/// One race column: its icon, a pool of card controls grown by 刷新卡组, and the layout whose spacing
/// 折叠显示切换 changes.
/// </summary>
public class BoxRaceDeckList : MonoBehaviour
{
	public Image RaceIcon;
	public List<BoxDeckCardCtl> 卡组中列表 = new List<BoxDeckCardCtl>();
	public HorizontalLayoutGroup layout;
}
