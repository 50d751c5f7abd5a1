using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LocalServer;
using SimpleJSON;
using Xunit;

// Card packs, the dust and secret shops and the paid store, played through the player stand-in.
[Collection("Game")]
public class ShopJobTests : GameTest
{
	const string Anim = "ShopControl/OpenPackCanvasObj/cardain_all_2(Clone)/";
	const string Tile = "ShopControl/AreaLength0/tempTran/CardPackPrefab";
	const string Slot = "PrefabCardInShop(Clone)/CardTrans/UICardCommonForm(Clone)/CardBtn";

	public ShopJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	// a role past the tutorial, logged in again
	static string NewRole(string account, string name)
	{
		MakeRole(account, name);
		return Login(account) + "until GameMain/playerNameForm/playerName 40; ";
	}

	static void Passed(string output)
	{
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("FAIL:", output);
		Assert.DoesNotContain("[Exception]", output);
	}

	[Fact]
	public void CardPacksOpenFreeThenForGoldAndDiamondsAndUnlockTheExpertPack()
	{
		string output = Play.Run(NewRole("shpack01", "开包甲") + "call GameMain.EnterShop; until \"免费次数: 1\" 30; screen; "
			+ "click " + Tile + "0/BuyPackBtn; call PackDetailShow.GoldBuy; until " + Anim + "card_5 30; screen; "
			+ "click " + Anim + "button_panel/goldBtn; until " + Anim + "card_5 30; click " + Anim + "button_panel/closeBtn; "
			+ "click " + Tile + "1/BuyPackBtn; call PackDetailShow.DiamondBuy; until " + Anim + "card_5 30; click " + Anim + "button_panel/closeBtn; "
			+ "wait 1; screen");
		Passed(output);
		Account a = server.Find("shpack01");
		Assert.Contains(Tile + "2/RemainCountText text=\"累计抽包3次解锁\"", Screen(output, 0));
		Assert.Contains(Tile + "2/CurrentPackCoinText text=\"<Color=#FF0000>300</Color>\"", Screen(output, 0));
		string opened = Screen(output, 1);
		Assert.Contains("ShopControl/金币Text text=\"1100\"", opened);
		Assert.Contains("ShopControl/mPackShow/TitleText text=\"新手包\"", opened);
		Assert.Contains("ShopControl/mPackShow/GoldNumText text=\"100\"", opened);
		Assert.Contains(Anim + "button_panel/goldBtn/price text=\"100\"", opened);
		Assert.Equal(5, Regex.Matches(opened, Regex.Escape(Anim) + @"card_\d/card01 \(2\)/card/cardNode/card/NameText text=""[^""]+""").Count);
		string shop = Screen(output, 2);
		Assert.Contains("ShopControl/金币Text text=\"1000\"", shop);
		Assert.Contains("ShopControl/钻石Text text=\"80\"", shop);
		Assert.Contains("ShopControl/粉尘Text text=\"" + a.Dust + "\"", shop);
		Assert.DoesNotContain(Tile + "0/RemainCountText text=\"免费次数", shop);
		Assert.DoesNotContain(Tile + "2/RemainCountText text=\"累计抽包3次解锁\"", shop);
		Assert.Contains("text=\"四芒包已解锁\"", shop);
		Assert.Equal(1000, a.Gold);
		Assert.Equal(80, a.Diamond);
		Assert.Equal(2, a.Packs[1].TotalTimes);
		Assert.Equal(1, a.Packs[2].PayTimes);
		Assert.Equal(15, Count(output, "获得奖励 【类型】卡牌"));

		// the counters (and the paid times the price and the request go by) come from the server again at the next login
		output = Play.Run(Login("shpack01") + "until GameMain/playerNameForm/playerName 40; wait 1; call GameMain.EnterShop; screen; "
			+ "click " + Tile + "0/BuyPackBtn; call PackDetailShow.GoldBuy; until " + Anim + "card_5 30; click " + Anim + "button_panel/closeBtn; "
			+ "call ShopControl.BackOnClick; screen");
		Passed(output);
		shop = Screen(output, 0);
		Assert.DoesNotContain(Tile + "0/RemainCountText text=\"免费次数", shop);
		Assert.DoesNotContain(Tile + "2/RemainCountText text=\"累计抽包3次解锁\"", shop);
		Assert.Contains("ShopControl/金币Text text=\"900\"", Screen(output, 1));
		Assert.Equal(900, a.Gold);
		Assert.Equal(3, a.Packs[1].PayTimes);
	}
	// 启程包 sells Num (5) times: after that its tile leaves the grid, the animation offers no repeat and the server
	// refuses a further request (1, sold out) without taking the price
	[Fact]
	public void PackSellsOutAfterItsLimit()
	{
		string again = "click " + Anim + "button_panel/goldBtn; until " + Anim + "card_5 30; ";
		string output = Play.Run(NewRole("shlimit01", "限购甲") + "call GameMain.EnterShop; until 启程包 30; "
			+ "click " + Tile + "1/BuyPackBtn; call PackDetailShow.GoldBuy; until " + Anim + "card_5 30; " + again + again + again + again
			+ "screen; click " + Anim + "button_panel/closeBtn; call PackDetailShow.DiamondBuy; until 该卡包已售完 30; screen");
		Passed(output);
		Assert.DoesNotContain(Anim + "button_panel/goldBtn", Screen(output, 0));
		string shop = Screen(output, 1);
		Assert.DoesNotMatch(Regex.Escape(Tile) + @"\d/PackText text=""启程包""", shop);
		Assert.Matches(Regex.Escape(Tile) + @"\d/PackText text=""新手包""", shop);
		Assert.Contains("ShopControl/金币Text text=\"100\"", shop);
		Assert.Contains("ShopControl/钻石Text text=\"100\"", shop);
		Account a = server.Find("shlimit01");
		Assert.Equal(5, a.Packs[2].TotalTimes);
		Assert.Equal(100, a.Gold);
		Assert.Equal(100, a.Diamond);
	}

	[Fact]
	public void DustShopRefreshesFreeThenForDustAndSellsACardAndTheSecretShopOpensAtLevelThree()
	{
		string output = Play.Run(NewRole("shdust01", "粉尘甲") + "call GameMain.EnterShop; call ShopControl.区域显示 3; until 神秘商店尚未解锁 30; "
			+ "call ShopControl.区域显示 2; call CardsShop.Show; until 今日免费刷新次数：1 30; "
			+ "call CardsShop.RefreshCardsShop; until text=\"20\" 30; call CardsShop.RefreshCardsShop; until 进行刷新 30; screen; "
			+ "click ShopControl/RefreshBoxObj/RefreshConfirmBtn; until text=\"40\" 30; screen; "
			+ "click CardsShop/Layout/" + Slot + "; call CardDetailShow.BuyProduct; until \"售 罄\" 30; screen; "
			+ "call CardsShop.RefreshCardsShop; click ShopControl/RefreshBoxObj/RefreshConfirmBtn; until 刷新已达上限 30; screen");
		Passed(output);
		Account a = server.Find("shdust01");
		Assert.Contains("ShopControl/RefreshBoxText text=\"是否花费粉尘x20进行刷新\"", Screen(output, 0));
		string before = Screen(output, 1);
		Assert.DoesNotContain("ShopControl/RefreshBoxObj", before);
		int price = int.Parse(Regex.Match(before, @"CardsShop/Layout/PrefabCardInShop\(Clone\)/CrystalText text=""<Color=#\w+>(\d+)</Color>""").Groups[1].Value);
		Assert.Contains("ShopControl/粉尘Text text=\"480\"", before);
		string bought = Screen(output, 2);
		Assert.Contains("ShopControl/粉尘Text text=\"" + a.Dust + "\"", Screen(output, 3));
		// the price and the last refresh (40); a copy past the limit comes back as dust
		Assert.True(a.Dust >= 480 - price - 40, "dust " + a.Dust + " after a card at " + price);
		Assert.Contains("ShopControl/粉尘Text text=\"" + (a.Dust + 40) + "\"", bought);
		Assert.Equal(3, a.Shops[1].RefreshTimes);
		Assert.Matches(@"CardDetailShow/BuyCardPriceText text=""<Color=#FFFFFF>\d+</Color>""", bought);
		// the refreshed slots show their own state: no sold-out label, 已集齐 only on the cards at their limit
		string refreshed = Screen(output, 3);
		Assert.DoesNotContain("售 罄", refreshed);
		int full = a.Shops[1].Goods.Count(g => a.Cards.GetValueOrDefault(JSONNode.Parse(SrcFactory.t_libraryContainer.GetBean(g.GoodsId).First_random)[2].AsInt) >= 3);
		Assert.Equal(full, Regex.Matches(refreshed, @"^CardsShop/Layout/.*/StateText text=""已集齐""$", RegexOptions.Multiline).Count);

		// two won campaign battles (300 experience each, t_exp 100 then 200) raise the level to 3, where the secret shop opens
		output = Play.Run(Login("shdust01") + "until GameMain/playerNameForm/playerName 40; wait 3; type UIGM/mChatInput \"&addfenchen 1000\"; call UIGM.SendMsg; "
			+ "until " + (a.Dust + 1000) + " 10; call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; "
			+ WonBattle + WonBattle + "until \"LV 3\" 10; screen; call GameMain.EnterShop; call ShopControl.区域显示 3; call CardsOtherShop.Show; "
			+ "until 免费次数：1 30; call CardsOtherShop.RefreshCardsShop; until CardsOtherShop/RefreshIcon 30; "
			+ "call CardsOtherShop.RefreshCardsShop; click ShopControl/RefreshBoxObj/RefreshConfirmBtn; until text=\"20\" 30; "
			+ "click CardsOtherShop/Layout/" + Slot + "; call CardDetailShow.BuyProduct; until \"售 罄\" 30; screen");
		Passed(output);
		Assert.Contains("playerNameForm/plyaerLv text=\"LV 3\"", Screen(output, 0));
		Assert.Equal(3, a.Level);
		string secret = Screen(output, 1);
		Assert.DoesNotContain("神秘商店尚未解锁", secret);
		Assert.Contains("ShopControl/钻石Text text=\"90\"", secret);
		Assert.Contains("ShopControl/粉尘Text text=\"" + a.Dust + "\"", secret);
		Assert.Equal(90, a.Diamond);
		Assert.Equal(2, a.Shops[2].RefreshTimes);
		Assert.Equal(1, a.Shops[2].Goods[0].Buy);
	}

	[Fact]
	public void PaidStoreListsItsItemsAndAnUnpaidPurchaseGrantsNothing()
	{
		string output = Play.Run(NewRole("shpay01", "充值甲") + "call GameMain.EnterShop; call ShopControl.区域显示 1; until 购买后30天有效 30; "
			+ "call PayItem.BuyOnClick; call PackDetailShow.PayItemClick; wait 1; screen; call PayItem#2.BuyOnClick; wait 1; screen; call PayItem#3.BuyOnClick; wait 1; screen");
		Passed(output);
		string screen = Screen(output, 0);
		Assert.Contains("ShopControl/mPackShow/TitleText text=\"钻石300\"", Screen(output, 1));
		Assert.Contains("ShopControl/mPackShow/TitleText text=\"月卡\"", Screen(output, 2));
		Assert.Equal(3, Count(screen, "PayItemPrefab(Clone)/titleName text="));
		Assert.Equal(2, Count(screen, "PayItemPrefab(Clone)/LockText text=\"(限购1次)\""));
		Assert.Contains("PayItemPrefab(Clone)/titleName text=\"月卡\"", screen);
		Assert.Contains("ShopControl/mPackShow/TitleText text=\"钻石60\"", screen);
		Assert.Contains("ShopControl/mPackShow/payPrice text=\"￥6\"", screen);
		Assert.Contains("\"setmItemId\":\"190001\"", output);
		Assert.Contains("OnPayCallback: code=Fail", output);
		Assert.DoesNotContain("接收消息 ： 303101", output);
		Assert.Contains("ShopControl/钻石Text text=\"100\"", screen);
		Account a = server.Find("shpay01");
		Assert.Equal(100, a.Diamond);
		Assert.Empty(a.Recharges);
	}
}
