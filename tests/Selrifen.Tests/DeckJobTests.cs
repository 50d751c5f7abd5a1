using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LocalServer;
using Xunit;

// The card collection, card detail and decks, driven through the player's card manager against the in-process server,
// and the deck rules they rest on.
[Collection("Game")]
public class DeckJobTests : GameTest
{
	const string Manager = "GameMain/GameMainCanvasObj/UICardManagerForm(Clone)";
	const string Select = "SceneTournament/DeckSelectTram/prefabDeckSelect(Clone)";
	const string Rows = Select + "/groupDeckTran/prefabBattleDeck(Clone)";

	public DeckJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	// a new role is made in a first run, which gets past the tutorial (which keeps the card detail shut); the account then
	// gets whatever setup asks, and the commands run in a second run from the main screen
	string Ready(string account, string name, string commands, Action<Account> setup = null)
	{
		MakeRole(account, name);
		Account a = server.Find(account);
		setup?.Invoke(a);
		string output = Play.Run(Login(account) + "until GameMain/playerNameForm/playerName 60; wait 1; " + commands);
		Passed(output);
		return output;
	}

	static void Passed(string output)
	{
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("FAIL:", output);
		Assert.DoesNotContain("[Exception]", output);
	}

	static readonly int[] AllCards = { 1001, 1002, 1101, 1102, 1201, 1202, 1301, 1302, 1401, 1402, 1501, 1502, 1601, 1602, 2001, 2101, 2201, 2301, 2401, 2501, 2601 };

	[Fact]
	public void CollectionFiltersPagesShowsTheDetailAndClearsTheNewMarker()
	{
		string output = Ready("dkcoll01", "藏卡甲", "call GameMain.EnterDeckManager; wait 0.5; screen; call CardControl.NextPageOnClick; screen; "
			+ "call CardControl.SelectRaceOnClick 2; screen; toggle " + Manager + "/选择法术 off; screen; "
			+ "click " + Manager + "/displayCardList0/CardTran/UICardCommonForm(Clone)/CardBtn; wait 0.5; screen", a =>
			{
				foreach (int id in AllCards)
				{
					a.Cards[id] = a.Cards.ContainsKey(id) ? a.Cards[id] : 1;
					a.SeenCards.Add(id);
				}
				a.SeenCards.Remove(1201);
			});
		string all = Screen(output, 0), next = Screen(output, 1), race = Screen(output, 2), units = Screen(output, 3), detail = Screen(output, 4);
		Assert.Contains(Manager + "/pageNumText text=\"1/4\"", all);
		Assert.Equal(8, Count(all, "/CountText text="));
		Assert.Contains(Manager + "/pageNumText text=\"2/4\"", next);
		Assert.Contains(Manager + "/TitleText text=\"炼狱深渊\"", race);
		Assert.Equal(3, Count(race, "/CountText text=\"x1\""));
		Assert.Equal(1, Count(race, "/NewCardBg"));
		Assert.Equal(2, Count(units, "/CountText text=\"x1\""));
		Assert.Contains("/displayCardList0/CardTran/UICardCommonForm(Clone)/NameText text=\"深渊小鬼\"", units);
		Assert.Equal(0, Count(detail, Manager + "/displayCardList0/NewCardBg"));
		Assert.Contains("UIShowCardDetailForm(Clone)/CardWinRate text=\"0.00%\"", detail);
		Assert.Contains("/CardArrayTran1/UICardCommonForm(Clone)/NameText text=\"冰封\"", detail);
		Assert.Contains(1201, server.Find("dkcoll01").SeenCards);
	}

	[Fact]
	public void DecksAreBuiltByRaceEditedSavedRenamedCopiedAndDeleted()
	{
		string race = Manager + "/UIBuildDeckForm(Clone)/RaceGroupTrans/UIBuildRaceItemForm(Clone)";
		string output = Ready("dkdeck01", "组卡甲", "call GameMain.EnterDeckManager; wait 0.5; call CardControl.AddNewDeckOnClick; wait 0.3; "
			+ "toggle " + race + "#1/RaceSelect on; toggle " + race + "#2/RaceSelect on; call UIBuildDeckForm.BuildDeck; "
			+ "until 未命名卡组 10; wait 0.3; screen; "
			+ "drag " + Manager + "/DeckDetail/CardInGroupTrans/CardDetail(Clone) " + Manager + "/displayCardList0; screen; "
			+ "drag " + Manager + "/displayCardList0/CardTran/UICardCommonForm(Clone)/CardEvent " + Manager + "/DeckDetail; screen; "
			+ "call CardControl.DeckConfirmOnClick; wait 0.5; "
			+ "call CardControl.ShowCurrentDeck 1; click " + Manager + "/DeckDetail/RenameBtn; type " + Manager + "/DeckDetail/ChangeNameInput 烈焰; "
			+ "click " + Manager + "/DeckDetail/ChangeConfirmBtn; wait 0.5; screen; "
			+ "click " + Manager + "/DeckDetail/CopyBtn; wait 0.5; screen; "
			+ "click " + Manager + "/DeckDetail/DeleteDeckBtn; wait 0.2; screen; click MessageBoxPrefab(Clone)/okBtn; wait 0.5; screen; "
			+ "call SceneTournament.ShowDeckList; wait 0.3; screen; click " + Rows + "#2/buttonDeck; click \"" + Select + "/ImageMask/ImageWindow/Button (1)\"; wait 0.2; screen");
		string built = Screen(output, 0), removed = Screen(output, 1), added = Screen(output, 2), renamed = Screen(output, 3), copied = Screen(output, 4), deleted = Screen(output, 6);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"30\"", built);
		Assert.Equal(10, Count(built, "/CardNumText text=\"3\""));
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"<Color=#B42626>29</Color>\"", removed);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"30\"", added);
		Assert.Contains(Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText text=\"烈焰\"", renamed);
		Assert.Equal(2, Count(copied, Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText text=\"烈焰\""));
		Assert.Equal(1, Count(deleted, Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText text=\"烈焰\""));
		Assert.Equal(2, Count(deleted, Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText"));
		Assert.Contains("text=\"确定删除卡组<Color=#A00000>烈焰</Color>吗？\"", Screen(output, 5));
		string rows = Screen(output, 7);
		Assert.Equal(2, Count(rows, "/prefabBattleDeck(Clone)/textName text="));
		Assert.Contains("/prefabBattleDeck(Clone)/textName text=\"烈焰\"", rows);
		Assert.DoesNotContain(Select, Screen(output, 8));
		Assert.DoesNotContain("套牌不合法", Screen(output, 8));
		List<CardGroupInfo> decks = server.Find("dkdeck01").Decks;
		Assert.Equal(new[] { "lQW6W8bLwjFNLng", "烈焰" }, decks.Select(d => d.Name));
		Assert.Equal(new[] { 1001, 1003, 1004, 1005, 1006, 1101, 1103, 1104, 1105, 1106 }.SelectMany(id => new[] { id, id, id }), decks[1].Cards.OrderBy(id => id));
	}

	[Fact]
	public void APickedDeckMustHoldThirtyCardsForAFight()
	{
		string output = Ready("dkpick01", "选卡甲", "call SceneTournament.ShowDeckList; wait 0.3; call BattleDeck.选择当前卡组; screen; "
			+ "click \"SceneTournament/DeckSelectTram/prefabDeckSelect(Clone)/ImageMask/ImageWindow/Button (1)\"; wait 0.2; screen");
		Assert.Contains("/prefabBattleDeck(Clone)/textNum text=\"30/30\"", Screen(output, 0));
		Assert.DoesNotContain("套牌不合法", output);
		Assert.DoesNotContain("SceneTournament/DeckSelectTram/prefabDeckSelect(Clone)/ImageMask", Screen(output, 1));
	}

	// a second deck with cards bought in packs: a copy of the starter deck, optimised, less a card, then filled, keeps 30
	// cards of its two races, taking only owned copies (3 at most) and the bought rares first; a third race is masked. The run waits for the copy's
	// answer by the deck list's scrollbar, which comes with the list's second row
	[Fact]
	public void ASecondDeckOfBoughtCardsIsOptimisedAndFilledToThirty()
	{
		const string Pack = "ShopControl/AreaLength0/tempTran/CardPackPrefab1/BuyPackBtn", Anim = "ShopControl/OpenPackCanvasObj/cardain_all_2(Clone)/";
		string output = Ready("dkrule01", "规则甲", "call GameMain.EnterShop; until \"免费次数: 1\" 30; click " + Pack + "; call PackDetailShow.GoldBuy; until " + Anim + "card_5 30; "
			+ "click " + Anim + "button_panel/goldBtn; until " + Anim + "card_5 30; click " + Anim + "button_panel/closeBtn; call ShopControl.BackOnClick; wait 0.5; "
			+ "call GameMain.EnterDeckManager; wait 0.5; call CardControl.ShowCurrentDeck 0; wait 0.3; click " + Manager + "/DeckDetail/CopyBtn; until DeckGroupScroll/verticalScrollbar 30; "
			+ "call CardControl.ShowCurrentDeck 1; wait 0.3; call DeckDetail.DeckOptions; wait 0.2; screen; "
			+ "drag " + Manager + "/DeckDetail/CardInGroupTrans/CardDetail(Clone) " + Manager + "/displayCardList0; screen; "
			+ "call DeckDetail.DeckOptions; wait 0.2; call CardControl.SelectRaceOnClick 2; screen; "
			+ "call CardControl.DeckConfirmOnClick; wait 0.5");
		string optimised = Screen(output, 0), removed = Screen(output, 1), filled = Screen(output, 2);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"30\"", optimised);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"<Color=#B42626>29</Color>\"", removed);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"30\"", filled);
		Account a = server.Find("dkrule01");
		Assert.Equal(2, a.Packs[2].TotalTimes);
		List<int> deck = a.Decks[1].Cards;
		Assert.Equal(30, deck.Count);
		Assert.All(deck.GroupBy(id => id), g => Assert.True(g.Count() <= Math.Min(3, a.Cards[g.Key])));
		Assert.Equal(new[] { 种族枚举.四芒帝国, 种族枚举.蛮石旷野 }, deck.Select(id => GameDatas.Cards_Dic[id].种族).Distinct().OrderBy(r => r));
		// the rares bought in the packs go in first
		foreach (int id in new[] { 1002, 1102 })
		{
			Assert.Equal(a.Cards.ContainsKey(id) ? Math.Min(3, a.Cards[id]) : 0, deck.Count(x => x == id));
		}
		Assert.Equal(a.Cards.Keys.Count(id => GameDatas.Cards_Dic[id].种族 == 种族枚举.炼狱深渊), Count(filled, "/CardMask"));
	}
}
