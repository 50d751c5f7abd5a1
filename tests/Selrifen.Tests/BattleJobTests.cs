using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LocalServer;
using Xunit;

// The battle jobs driven through the player as a user would, against the in-process server, and the battle rules
// (the project's BattleState, run headless as the server referees it) that they rest on.
[Collection("Game")]
public class BattleJobTests : GameTest
{
	public BattleJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	// a role past the tutorial, logged in again
	static string NewRole(string account, string name)
	{
		MakeRole(account, name);
		return Main(account);
	}

	const string Manager = "GameMain/GameMainCanvasObj/UICardManagerForm(Clone)";
	const string Hand = "BattleScene(Clone)/HandCardsZone/Card_inHand(Clone)";
	// main screen -> world map -> campaign 1 -> barrier 1_1 -> challenge
	const string Challenge = "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; call WarMap.ShowBattleDesc 1_1; wait 1; call WarMap.ChallengeBattle; ";

	// A deck of three different cards, a unit of each of two kinds and the spell 冥想 (mailed from the server's console), which
	// the war map takes for a campaign fight: its four first cards are the three and the first again, so with the first one
	// swapped in the mulligan the first three in hand are the three (in the server's order). One card is burned, the three
	// are played onto the front row, the third is taken back and played again; the fight's round 2 goes on after the
	// server drops the links, and a card is played in it; from round 3 on the fist alone is pressed each round (the empty
	// round's confirmation, EndTrun) to the fight's end, with the life on screen the referee's every round.
	[Fact]
	public void CardsAreSwappedPlayedTakenBackAndBurnedAndTheFightGoesOnAfterADroppedLinkToItsEnd()
	{
		string login = NewRole("btcard01", "出牌甲");
		server.SendMail("btcard01", "补给", "冥想", "[[2,1,2401]]");
		string data = Play.NewDataPath();
		Task<string> run = Task.Run(() => Play.Run(login
			+ "call BroadcastSys.打开邮件; until 补给 10; call UIEmailForm.RecAll; wait 1; call UIEmailForm.CloseEmail; "
			+ "call GameMain.EnterDeckManager; wait 0.5; call CardControl.AddNewDeckOnClick; wait 0.3; call UIBuildDeckForm.BuildDeck; until 未命名卡组 10; "
			+ "call CardControl.SelectRaceOnClick 0; wait 0.3; drag " + Manager + "/displayCardList4/CardTran/UICardCommonForm(Clone)/CardEvent " + Manager + "/DeckDetail; "
			+ "drag " + Manager + "/displayCardList3/CardTran/UICardCommonForm(Clone)/CardEvent " + Manager + "/DeckDetail; "
			+ "call CardControl.SelectRaceOnClick 4; wait 0.3; drag " + Manager + "/displayCardList0/CardTran/UICardCommonForm(Clone)/CardEvent " + Manager + "/DeckDetail; "
			+ "call CardControl.DeckConfirmOnClick; wait 0.5; click MessageBoxPrefab(Clone)/okBtn; wait 0.5; call CardControl.QuitCardManager; "
			+ "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; call WarMap.ShowDeckList; wait 0.3; "
			+ "click ScenePVE/Canvas/goWarMap/DeckContentTran/prefabDeckSelect(Clone)/groupDeckTran/prefabBattleDeck(Clone)#2/buttonDeck; key Escape; "
			+ "call WarMap.ShowBattleDesc 1_1; wait 1; call WarMap.ChallengeBattle; until changeBtn 30; screen; "
			+ "click BattleScene(Clone)/m_ChangeCardPanel/cardPanel/card#1/CardTran/UICardCommonForm(Clone)/CardBtn; click BattleScene(Clone)/m_ChangeCardPanel/changeBtn; "
			+ "until \"EndTurnButton button\" 30; wait 1; screen; "
			+ "drag " + Hand + "#4/et BattleScene(Clone)/BurnZone; drag " + Hand + "#1/et BattleScene(Clone)/P1Arm/CELLS0; drag " + Hand + "#2/et BattleScene(Clone)/P1Arm/CELLS1; "
			+ "drag " + Hand + "#3/et BattleScene(Clone)/P1Arm/CELLS2; drag " + Hand + "#3/部署标记et BattleScene(Clone)/HandCardsZone; drag " + Hand + "#3/et BattleScene(Clone)/P1Arm/CELLS2; "
			+ "click BattleScene(Clone)/EndTurnButton; until Damprefab(Clone) 30; wait 1; screen; "
			+ "until MessageTipControl/reconnectObj 60; wait 6; until \"EndTurnButton button\" 60; wait 1; screen; "
			+ "drag " + Hand + "#1/et BattleScene(Clone)/P1Arm/CELLS3; click BattleScene(Clone)/EndTurnButton; wait 15; "
			+ string.Concat(Enumerable.Repeat("call BattleUI_Sys.EndTrun; screen; wait 14; ", 8))
			+ "until 画面/ 30; wait 1; screen; call BattleUI_Sys.返回菜单; wait 1; screen", data, 360));
		// the plays as the server took them (its state once round 1 is played out), then a dropped link in round 2
		Fight f = WaitFor("btcard01", x => x.Fight != null && x.Fight.WaitFinish).Fight;
		int mana = f.State.玩家状态[0].剩余法力, burned = f.State.玩家状态[0].本轮烧卡.ID;
		List<int> units = new[] { 2, 1, 0 }.Select(x => f.State.当前部署[x, 0]).Where(u => u != null).Select(u => u.ID).OrderBy(id => id).ToList();
		WaitFor("btcard01", x => x.Fight != null && x.Fight.State.回合数 == 2);
		server.Drop();
		// the referee's life of both sides at each round's deploy, then at the end
		string Life() => "P1BloodBar text=\"" + f.State.玩家状态[0].生命 + "\"\nBattleScene(Clone)/P2BloodBar text=\"" + f.State.玩家状态[1].生命 + "\"";
		Dictionary<int, string> lives = new Dictionary<int, string>();
		while (!f.Ended && !run.IsCompleted)
		{
			if (f.State.当前阶段 == 游戏阶段.部署阶段)
			{
				lives[f.State.回合数] = Life();
			}
			Thread.Sleep(50);
		}
		string output = run.Result;
		Assert.True(output.Contains("exit=0"), output.Substring(Math.Max(0, output.Length - 4000)));
		Assert.DoesNotContain("[Exception]", output);
		Assert.Equal(1, f.Changes[0].Count);
		Assert.Equal(new[] { 1001, 1003 }, units);
		Assert.Contains(burned, new[] { 1001, 1003, 2401 });
		Assert.Equal(0, mana);
		string log = BattleLog(data);
		Assert.Matches(@"冥想\(x[012]y0\)，触发异能：法术抓1张牌", log);
		Assert.Matches(@"Damprefab\(Clone\) text=""-\d""", Screen(output, 2));
		// round 2 came back with round 1's units, and its play reached the server, which started round 3; each round on screen
		// has the referee's life where the bars show one (they are drawn at the first hit after the rejoin): round 3 on is
		// screen 4 on, then the end; each unit entered the field once in its round
		Assert.Equal(2, Regex.Matches(Screen(output, 3), @"P1Arm/CELLS[012]/HPtext text=""\d""").Count);
		Assert.True(lives.ContainsKey(3));
		string end = Life();
		for (int i = 4; i <= 12; i++)
		{
			Assert.True(Screen(output, i).Contains("P1BloodBar text=\"\"") || Screen(output, i).Contains(lives.ContainsKey(i - 1) ? lives[i - 1] : end), Screen(output, i));
		}
		Assert.Matches("获胜画面/Image/battle_win|失败画面/GameObject/battle_lose", Screen(output, 12));
		// each log file on its own: the rejoin starts a new file, whose first part places round 1's units again
		Assert.All(Directory.GetFiles(data, "*.txt").SelectMany(file => File.ReadAllText(file).Split("收到部署记录")), round => Assert.Equal(Regex.Matches(round, @"\(x\dy\d\) 进场").Select(m => m.Value).Distinct().Count(), Regex.Matches(round, @"\(x\dy\d\) 进场").Count));
		Assert.DoesNotContain("BattleScene(Clone)", Screen(output, 13));
		Assert.Contains("ScenePVE/Canvas/goWarMap", Screen(output, 13));
		Assert.Null(server.Find("btcard01").Fight);
	}

	// barrier 1_2 is locked until 1_1 is won (t_pve pve_num 1); the win pays its gold to the header. A vitality buy costs
	// diamonds on screen and shows the vitality the server holds; the war map shows the balloon's next time
	[Fact]
	public void BarrierOpensWhenThePreviousIsWonAndVitalityIsBought()
	{
		string output = Play.Run(NewRole("btcamp01", "战役甲") + "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; screen; "
			+ "call BattleItem#2.OnClick; wait 0.5; screen; click MessageBoxPrefab(Clone)/okBtn2; " + WonBattle + "wait 1; screen; "
			+ "click ScenePVE/Canvas/goWarMap/buttonCloseBonus; click ScenePVE/Canvas/goWarMap/goBuyEnergy; click ScenePVE/Canvas/goWarMap/energyBuyBtn; until \"+ 20\" 20; screen; "
			+ "call WarMap.OnPressMp; wait 1; screen");
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("[Exception]", output);
		Account a = server.Find("btcamp01");
		const string Item = "ScenePVE/Canvas/goWarMap/goMap/PrefabWarMapItem(Clone)/PrefabBattle(Clone)";
		string locked = Screen(output, 0), won = Screen(output, 2), bought = Screen(output, 3), balloons = Screen(output, 4);
		Assert.Equal(1, Count(locked, Item + "/完成次数 text=\"0/3\""));
		Assert.Contains("MessageBoxPrefab(Clone)/title text=\"解锁条件\"", Screen(output, 1));
		Assert.Contains(Item + "/完成次数 text=\"1/3\"", won);
		Assert.Contains(Item + "/完成次数 text=\"0/3\"", won);
		Assert.Contains("ScenePVE/Canvas/goWarMap/textFinalBonus text=\"+50\"", won);
		int gold = int.Parse(Regex.Match(locked, "goWarMap/textPlayerGold text=\"(\\d+)\"").Groups[1].Value);
		Assert.Contains("ScenePVE/Canvas/goWarMap/textPlayerGold text=\"" + (gold + 50) + "\"", won);
		Assert.Equal(new[] { "1_1", "1_2" }, a.Battles[1].Barriers.Select(b => b.BarrierId));
		Assert.Equal(gold + 50, a.Gold);
		Assert.Contains("ScenePVE/Canvas/goWarMap/textPlayerDiamond text=\"90\"", bought);
		Assert.Equal(100 - 10, a.Diamond);
		Assert.Equal(1, a.BuyVitalityNum);
		Assert.Contains("ScenePVE/Canvas/goWarMap/textPlayerMP text=\"" + a.Vitality + "/60\"", bought);
		Match balloon = Regex.Match(balloons, @"活力气球(\d\d):\d\d:\d\d后刷新");
		Assert.True(balloon.Success, balloons);
		Assert.Equal(11, int.Parse(balloon.Groups[1].Value));
	}

	const string Social = "GameMain/GameMainCanvasObj/UISocialForm(Clone)/";
	const string ChatForm = "BattleScene(Clone)/m_chatPanel/chatNode/UIBattleChatForm(Clone)/";

	// two friends' challenge (both play it): the challenger says a quick phrase and shows an expression, which reach the
	// other side; each side sees its own in its own bubble
	[Fact]
	public void ABattleChatPhraseAndExpressionReachTheOpponent()
	{
		MakeRole("btchat01", "聊天甲");
		MakeRole("btchat02", "聊天乙");
		long challenge = (long)typeof(GameServer).GetField("nextChallengeId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
		Func<string, string> befriend = name => "call GameMain.ShowSearchFriend; type GameMain/GameMainCanvasObj/UISearchPlayerForm(Clone)/m_inputName " + name
			+ "; call UISearchPlayerForm.Search; until 添加好友成功 10; call GameMain.ShowSocialUI true; click " + Social + "m_friendBtn; wait 1; "
			+ "click " + Social + "m_friendChatPanel/UIFriendForm(Clone)/m_friendScrollView/FriendItem(Clone)/m_headBtn; ";
		const string DeckOk = "click \"GameMain/GameMainCanvasObj/prefabDeckSelect(Clone)/ImageMask/ImageWindow/Button (1)\"; ";
		const string Mulligan = "until BattleScene(Clone) 90; until changeBtn 60; call BattleUI_Sys.onChangeCard; until \"EndTurnButton button\" 60; wait 1; ";
		// the receiver opens the challenger's chat, which the challenge comes to, then says so in the world chat
		Task<string> b = Task.Run(() => Play.Run(Main("btchat02") + befriend("聊天甲") + "click " + Social + "m_worldBtn; type " + Social + "m_inputText 准备好了; click "
			+ Social + "m_sendBtn; click " + Social + "m_friendBtn; until " + Social + "m_friendChatPanel/UIFriendForm(Clone)/m_chatScrollView/" + challenge + "/m_acceptBtn 90; "
			+ "click " + Social + "m_friendChatPanel/UIFriendForm(Clone)/m_chatScrollView/" + challenge + "/m_acceptBtn; wait 1; " + DeckOk + Mulligan
			+ "until 你好！ 60; screen; until targetChatMsg/expressionMsg 30; screen; until battle_win 60"));
		string a = Play.Run(Main("btchat01") + befriend("聊天乙") + "click " + Social + "m_worldBtn; until 准备好了 90; click " + Social + "m_friendBtn; wait 1; "
			+ "click " + Social + "m_challengeBtn; wait 1; " + DeckOk + Mulligan
			+ "call BattleUI_Sys.ShowChatUI; wait 0.5; click " + ChatForm + "m_textScrollView/快捷聊天1; wait 0.5; screen; wait 2; "
			+ "call BattleUI_Sys.ShowChatUI; wait 0.5; click " + ChatForm + "m_expressionScrollView/&01; wait 0.5; screen; wait 5; "
			+ "slide BattleScene(Clone)/SurButton 1; call BattleUI_Sys.hoverSurr false; until 失败画面 30");
		string output = b.Result;
		Assert.Contains("exit=0", a);
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("[Exception]", a);
		Assert.DoesNotContain("[Exception]", output);
		Assert.Contains("BattleScene(Clone)/m_chatPanel/selfChatMsg/textMsg/text text=\"你好！\"", Screen(a, 0));
		Assert.Contains("BattleScene(Clone)/m_chatPanel/selfChatMsg/expressionMsg", Screen(a, 1));
		Assert.Contains("BattleScene(Clone)/m_chatPanel/targetChatMsg/textMsg/text text=\"你好！\"", Screen(output, 0));
		Assert.DoesNotContain("selfChatMsg", Screen(output, 0));
		Assert.DoesNotContain("targetChatMsg/textMsg", Screen(output, 1));
	}

	// a new role meets the tutorial on the main screen: its two scripted battles (the cards and the enemy's plays of
	// t_guideStage, the steps of t_guide) and the closing step; each step's id reaches the server (102204). The main screen
	// it ends on handles the second link as after a login: a campaign win then raises the level in the header
	[Fact]
	public void ANewRoleWalksTheTutorialAndItsScriptedBattlesThenACampaignWinRaisesItsLevel()
	{
		const string Round = "drag " + Hand + "#1/et BattleScene(Clone)/P1Arm/CELLS0; until \"EndTurnButton button\" 10; click BattleScene(Clone)/EndTurnButton; "
			+ "until PcDamprefab(Clone) 60; wait 6; drag " + Hand + "#1/et BattleScene(Clone)/P1Arm/CELLS1; until \"EndTurnButton button\" 10; click BattleScene(Clone)/EndTurnButton; "
			+ "until battle_win 60; wait 1; screen; call BattleUI_Sys.返回菜单; ";
		string output = Play.Run("until textVersion 60; type Title/inputLoginAccount btguide01; type Title/inputLoginPassword secret01; call Title.DoLogin; "
			+ "until CreatePlayer 30; type CreatePlayer/inputName 引导甲; call CreatePlayer.点击创建角色按钮; until 把手牌拖到我方战场上 60; wait 4; screen; " + Round
			+ "until 再打一场 20; call UIGuideManagerForm.LoadNext; until 把手牌拖到我方战场上 60; wait 4; screen; " + Round
			+ "until 现在去主城看看吧 20; call UIGuideManagerForm.LoadNext; until 训练完成 20; wait 1.5; click UIGuideManagerForm(Clone)/MaskBtn; wait 1; screen; "
			+ "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; " + WonBattle + "screen");
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("[Exception]", output);
		string first = Screen(output, 0), second = Screen(output, 2), done = Screen(output, 4);
		Assert.Contains("BattleScene(Clone)/P2Name text=\"教官\"", first);
		Assert.Contains(Hand + "/CardName text=\"烈焰冲击\"", first);
		Assert.Contains(Hand + "/CardName text=\"战吼\"", second);
		Assert.Contains("BattleScene(Clone)/获胜画面/Image/battle_win", Screen(output, 1));
		Assert.Contains("BattleScene(Clone)/获胜画面/Image/battle_win", Screen(output, 3));
		Assert.DoesNotContain("BattleScene(Clone)", done);
		Assert.DoesNotContain("UIGuideManagerForm(Clone)/NPCDialogObj", done);
		Assert.Contains("GameMain/playerNameForm/plyaerLv text=\"LV 1\"", done);
		Assert.Contains("GameMain/playerNameForm/plyaerLv text=\"LV 2\"", Screen(output, 5));
		Assert.Equal(SrcFactory.t_guideContainer.GetList.Select(g => g.Id), server.Find("btguide01").Rates);
	}

	// ---- the rules the battles rest on: the project's BattleState, headless as the server referees it ----

	// a fight in round 1 with the given cards in each hand and full mana; returns the hands' guids in order
	static Fight Rules(int[] hand0, int[] hand1, out List<int>[] guids)
	{
		lock (typeof(GameDatas))
		{
			if (GameDatas.Cards_Dic.Count == 0)
			{
				GameDatas.初始化();
				GameDatas.读取配置();
			}
		}
		Fight f = new Fight();
		f.Seed(1);
		int[][] hands = { hand0, hand1 };
		guids = new[] { new List<int>(), new List<int>() };
		for (int i = 0; i < 2; i++)
		{
			playBattleData p = f.State.玩家状态[i];
			p.名称 = "p" + i;
			p.生命 = 25;
			p.剩余法力 = 9;
			foreach (int id in hands[i])
			{
				guids[i].Add(f.State.玩家获得特定卡牌(p, id, BattleState.获得卡牌表现枚举.直接出现));
			}
		}
		f.State.回合数 = 1;
		f.State.当前阶段 = 游戏阶段.部署阶段;
		return f;
	}

	static Deploy Card(Fight f, int side, int guid, int x, int y)
	{
		手牌 card = f.State.玩家状态[side].CardInHand[guid];
		return new Deploy() { CardId = card.ID, Guid = guid, Round = 1, X = x, Y = y, Fighter = card.模板.类型 == 卡牌类型.单位 ? FighterType.玩家单位 : FighterType.法术或诡计 };
	}

	static void Round(Fight f, List<Deploy> plays0, List<Deploy> plays1)
	{
		f.Run(() =>
		{
			f.Apply(f.State.玩家状态[0], plays0, null);
			f.Apply(f.State.玩家状态[1], plays1, null);
			f.Combat();
		});
	}

	[Fact]
	public void UnitsFightTheFrontUnitOfTheirLaneOrThePlayerBehindAnEmptyOne()
	{
		List<int>[] g;
		// 帝国步兵 1/2 against 蛮石斗士 1/2 in lane 0; a second 帝国步兵 alone in lane 1
		Fight f = Rules(new[] { 1001, 1001 }, new[] { 1101 }, out g);
		Round(f, new List<Deploy> { Card(f, 0, g[0][0], 2, 0), Card(f, 0, g[0][1], 2, 1) }, new List<Deploy> { Card(f, 1, g[1][0], 3, 0) });
		Assert.Equal(1, f.State.当前部署[2, 0].数据.生命);
		Assert.Equal(1, f.State.当前部署[3, 0].数据.生命);
		Assert.Equal(25, f.State.玩家状态[0].生命);
		Assert.Equal(24, f.State.玩家状态[1].生命);
		Assert.Equal(9 - 2, f.State.玩家状态[0].剩余法力);
		Assert.Empty(f.State.玩家状态[0].CardInHand);
		Assert.Equal(-1, f.State.获胜方);
	}

	[Fact]
	public void CardAbilitiesAndSpellsTakeEffectAndALethalRoundEndsTheGame()
	{
		List<int>[] g;
		// 蛮石巨人 (3/3, +1 attack as it enters) in an empty lane; 深渊魔王 (3/3, 2 damage to the enemy player when it dies)
		// burned down by 烈焰冲击 (3 damage to a unit)
		Fight f = Rules(new[] { 1102, 2001 }, new[] { 1202 }, out g);
		Round(f, new List<Deploy> { Card(f, 0, g[0][0], 2, 1), Card(f, 0, g[0][1], 3, 0) }, new List<Deploy> { Card(f, 1, g[1][0], 3, 0) });
		Assert.Null(f.State.当前部署[3, 0]);
		Assert.Equal(4, f.State.当前部署[2, 1].数据.攻击);
		Assert.Equal(25 - 2, f.State.玩家状态[0].生命);
		Assert.Equal(25 - 4, f.State.玩家状态[1].生命);
		// the player at 3 life: the next hit ends the game for the other side
		f.State.玩家状态[1].生命 = 3;
		f.State.回合数 = 2;
		Round(f, new List<Deploy>(), new List<Deploy>());
		Assert.Equal(0, f.State.获胜方);
		Assert.Equal(BattleState.游戏结束原因.玩家生命为0, f.State.结束原因);
	}

	[Fact]
	public void TheTwelfthRoundGoesToTheHigherLife()
	{
		List<int>[] g;
		Fight f = Rules(new int[0], new int[0], out g);
		f.State.回合数 = 11;
		f.State.玩家状态[0].生命 = 7;
		f.State.玩家状态[1].生命 = 9;
		f.Run(f.State.OnStartRound);
		Assert.Equal(1, f.State.获胜方);
		Assert.Equal(BattleState.游戏结束原因.回合数上限, f.State.结束原因);
	}
}
