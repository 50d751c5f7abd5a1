using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LocalServer;
using Xunit;

// M4 (card collection, card detail) and M5 (decks), driven through the player's card manager against the in-process server,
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

	static string Login(string account)
	{
		return "until textVersion 60; type Title/inputLoginAccount " + account + "; type Title/inputLoginPassword secret01; call Title.DoLogin; ";
	}

	// a new role is made in a first run; the account then gets past the tutorial (which keeps the card detail shut) and
	// whatever setup asks, and the commands run in a second run from the main screen
	string Ready(string account, string name, string commands, Action<Account> setup = null)
	{
		Passed(Play.Run(Login(account) + "until CreatePlayer 30; type CreatePlayer/inputName " + name
			+ "; call CreatePlayer.点击创建角色按钮; until GameMain/playerNameForm/playerName 60; quit"));
		Account a = server.Find(account);
		a.Rates.Add(62);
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
	public void M4_CollectionFiltersPagesShowsTheDetailAndClearsTheNewMarker()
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
		Assert.Contains(Manager + "/pageNumText text=\"1/3\"", all);
		Assert.Equal(8, Count(all, "/CountText text="));
		Assert.Contains(Manager + "/pageNumText text=\"2/3\"", next);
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
	public void M5_DecksAreBuiltByRaceEditedSavedRenamedCopiedAndDeleted()
	{
		string race = Manager + "/UIBuildDeckForm(Clone)/RaceGroupTrans/UIBuildRaceItemForm(Clone)";
		string output = Ready("dkdeck01", "组卡甲", "call GameMain.EnterDeckManager; wait 0.5; call CardControl.AddNewDeckOnClick; wait 0.3; "
			+ "toggle " + race + "#1/RaceSelect on; toggle " + race + "#2/RaceSelect on; call UIBuildDeckForm.BuildDeck; "
			+ "until 未命名卡组 10; wait 0.3; screen; "
			+ "drag " + Manager + "/DeckDetail/CardInGroupTrans/CardDetail(Clone) " + Manager + "/displayCardList0; screen; "
			+ "drag " + Manager + "/displayCardList0/CardTran/UICardCommonForm(Clone)/CardEvent " + Manager + "/DeckDetail; screen; "
			+ "call CardControl.DeckConfirmOnClick; wait 0.2; click MessageBoxPrefab(Clone)/okBtn; wait 0.5; "
			+ "call CardControl.ShowCurrentDeck 1; click " + Manager + "/DeckDetail/RenameBtn; type " + Manager + "/DeckDetail/ChangeNameInput 烈焰; "
			+ "click " + Manager + "/DeckDetail/ChangeConfirmBtn; wait 0.5; screen; "
			+ "click " + Manager + "/DeckDetail/CopyBtn; wait 0.2; click MessageBoxPrefab(Clone)/okBtn; wait 0.5; screen; "
			+ "click " + Manager + "/DeckDetail/DeleteDeckBtn; wait 0.2; click MessageBoxPrefab(Clone)/okBtn; wait 0.5; screen; "
			+ "call SceneTournament.ShowDeckList; wait 0.3; click " + Rows + "#2/buttonDeck; click \"" + Select + "/ImageMask/ImageWindow/Button (1)\"; wait 0.2; screen");
		string built = Screen(output, 0), removed = Screen(output, 1), added = Screen(output, 2), renamed = Screen(output, 3), copied = Screen(output, 4), deleted = Screen(output, 5);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"<Color=#B42626>18</Color>\"", built);
		Assert.Equal(6, Count(built, "/CardNumText text=\"3\""));
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"<Color=#B42626>17</Color>\"", removed);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"<Color=#B42626>18</Color>\"", added);
		Assert.Contains(Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText text=\"烈焰\"", renamed);
		Assert.Equal(2, Count(copied, Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText text=\"烈焰\""));
		Assert.Equal(1, Count(deleted, Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText text=\"烈焰\""));
		Assert.Equal(2, Count(deleted, Manager + "/DeckGroupTrans/Deck(Clone)/DeckNameText"));
		string rows = Screen(output, 6);
		Assert.Equal(2, Count(rows, "/prefabBattleDeck(Clone)/textName text="));
		Assert.Contains("/prefabBattleDeck(Clone)/textName text=\"烈焰\"", rows);
		Assert.Contains("套牌不合法\"", rows);
		List<CardGroupInfo> decks = server.Find("dkdeck01").Decks;
		Assert.Equal(new[] { "lQW6W8bLwjFNLng", "烈焰" }, decks.Select(d => d.Name));
		Assert.Equal(new[] { 1001, 1002, 1101, 1102, 2001, 2101 }, decks[1].Cards.Distinct().OrderBy(id => id));
		Assert.Equal(18, decks[1].Cards.Count);
	}

	[Fact]
	public void M5_APickedDeckMustHoldThirtyCardsForAFight()
	{
		string output = Ready("dkpick01", "选卡甲", "call SceneTournament.ShowDeckList; wait 0.3; call BattleDeck.选择当前卡组; "
			+ "click \"SceneTournament/DeckSelectTram/prefabDeckSelect(Clone)/ImageMask/ImageWindow/Button (1)\"; wait 0.2; screen");
		string screen = Screen(output, 0);
		Assert.Contains("/prefabBattleDeck(Clone)/textNum text=\"<Color=#A40000>18</Color>/30\"", screen);
		Assert.Contains("套牌不合法\"", screen);
		Assert.Contains("SceneTournament/DeckSelectTram/prefabDeckSelect(Clone)/ImageMask", screen);
	}

	// the one-click fill takes only owned copies (3 at most) of the deck's two races; cards of a third race are masked
	[Fact]
	public void M5_FillKeepsToOwnedCopiesAndTwoRaces()
	{
		string output = Ready("dkrule01", "规则甲", "call GameMain.EnterDeckManager; wait 0.5; call CardControl.ShowCurrentDeck 0; wait 0.3; "
			+ "drag " + Manager + "/DeckDetail/CardInGroupTrans/CardDetail(Clone) " + Manager + "/displayCardList0; screen; "
			+ "call DeckDetail.DeckOptions; wait 0.2; click MessageBoxPrefab(Clone)/okBtn2; wait 0.2; call CardControl.SelectRaceOnClick 2; screen", a =>
			{
				foreach (int id in AllCards)
				{
					a.Cards[id] = id == 1602 ? 1 : 3;
				}
			});
		string removed = Screen(output, 0), filled = Screen(output, 1);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"<Color=#B42626>17</Color>\"", removed);
		Assert.Contains(Manager + "/DeckDetail/CardNowNum text=\"<Color=#B42626>18</Color>\"", filled);
		Assert.Equal(6, Count(filled, "/CardNumText text=\"3\""));
		Assert.Equal(3, Count(filled, "/CountText text=\"x3\""));
		Assert.Equal(3, Count(filled, "/CardMask"));
	}
}
