using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LocalServer;
using Xunit;

// The PVP modes and replays, each driven through the player from the main screen as a user would, against the
// in-process server. One role is made once for the class and reaches every mode by playing: four won campaign battles
// (level 5), three won fun matches (fun level 4) and three won ranked matches (grade 3); a month of the server's days
// (the console's crossday) then ends the ranked season. Each test plays its mode with that role, opened by the GM panel
// (a mode's window may be closed at the time).
[Collection("Game")]
public class ModeJobTests : GameTest
{
	const string Role = "mdrole01";
	const string Pvp = "GameMain/GameMainCanvasObj/UIPVPForm(Clone)/";
	const string Hand = "BattleScene(Clone)/HandCardsZone/Card_inHand(Clone)";

	static string[] leveled;

	public ModeJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	static void Passed(string output)
	{
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("[Exception]", output);
	}

	static int Header(string screen, string text)
	{
		return int.Parse(Regex.Match(screen, "GameMain/playerNameForm/" + text + " text=\"(\\d+)\"").Groups[1].Value);
	}

	// the role of the class: [0] the run that levels it, [1] the run after a month of server days that claims the season's reward
	string[] Leveled()
	{
		lock (typeof(ModeJobTests))
		{
			if (leveled == null)
			{
				string campaign = WonBattle;
				string fun = "click " + Pvp + "matching; until BattleScene(Clone) 30; " + Won + "screen; ";
				string ranked = "click GameMain/GameMainCanvasObj/UIPVPWorldForm(Clone)/m_matchBtn; until BattleScene(Clone) 30; " + Won + "screen; ";
				MakeRole(Role, "模式甲");
				string play = Play.Run(Main(Role) + "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; " + campaign + campaign + campaign + campaign + "until \"LV 5\" 10; "
					+ "call ScenePVE.BackHome; call ScenePVE.BackHome; call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 历练之地; wait 2; screen; "
					+ fun + fun + fun
					+ "call PvpControl.OnBackClicked; call PvpControl.OnBackClicked; call UIGM.OnClick 8; wait 1; call GameMain.EnterPvp; wait 2; call PvpControl.OnClick 世界联赛; wait 2; screen; "
					+ ranked + ranked + ranked + "click GameMain/GameMainCanvasObj/UIPVPWorldForm(Clone)/m_closeBtn; wait 1; screen; quit", seconds: 300);
				for (int i = 0; i < 31; i++)
				{
					server.CrossDay();
				}
				string season = Play.Run(Main(Role) + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 2; screen; wait 3; click " + Pvp + "m_getAwardBtn; until X300 20; wait 1; screen; quit");
				leveled = new[] { play, season };
			}
			return leveled;
		}
	}

	// each won fun match pays its gold, and each level reached pays t_funMatch's reward of the level left (100 gold; 200 gold
	// and 50 dust; 200 gold and the card 1002)
	[Fact]
	public void FunMatchWinsPayAndRaiseTheFunLevel()
	{
		string output = Leveled()[0];
		Passed(output);
		string[] s = Enumerable.Range(0, 4).Select(i => Screen(output, i)).ToArray();
		Assert.Equal(30 + 100, Header(s[1], "goldText") - Header(s[0], "goldText"));
		Assert.Equal(30 + 200, Header(s[2], "goldText") - Header(s[1], "goldText"));
		Assert.Equal(50, Header(s[2], "fenchenText") - Header(s[1], "fenchenText"));
		Assert.Equal(30 + 200, Header(s[3], "goldText") - Header(s[2], "goldText"));
		Assert.Contains(Pvp + "LLLvTxt text=\"Lv4 - 娱乐高手\"", s[3]);
		Account a = server.Find(Role);
		Assert.Equal(3, a.YuleWinTimes);
		Assert.True(a.Cards.ContainsKey(1002));
	}

	// each won ranked match adds its grade's score and pays its gold; at the season's end the grade reached (3) is claimed
	// from the hub (121203) and pays t_arenaRank's reward, 300 gold
	[Fact]
	public void RankedWinsRaiseTheGradeAndTheSeasonRewardIsClaimed()
	{
		string[] runs = Leveled();
		Passed(runs[0]);
		for (int i = 5; i <= 7; i++)
		{
			Assert.Equal(50, Header(Screen(runs[0], i), "goldText") - Header(Screen(runs[0], i - 1), "goldText"));
		}
		Assert.Contains("UIPVPWorldForm(Clone)/TextPlayerRank text=\"段位3\"", Screen(runs[0], 7));
		// the form's close button leaves the hub
		Assert.DoesNotContain("UIPVPWorldForm(Clone)", Screen(runs[0], 8));
		Assert.Contains(Pvp + "matching", Screen(runs[0], 8));
		Passed(runs[1]);
		Assert.Contains("发送消息ID：121203", runs[1]);
		Assert.Equal(300, Header(Screen(runs[1], 1), "goldText") - Header(Screen(runs[1], 0), "goldText"));
		Account a = server.Find(Role);
		Assert.Equal(3, a.MaxGrade);
		Assert.Equal(0, a.SeasonScore);
	}

	// the treasury's entry opens its tournament; three wins (金库胜利次数上限) pay 100 gold each and the third the complete
	// victory's 金库全胜奖励 (300 gold, 100 dust)
	[Fact]
	public void TreasuryWinsAndItsCompleteVictoryPay()
	{
		Leveled();
		Account a = server.Find(Role);
		int gold = a.Gold, dust = a.Dust;
		string match = "call SceneTournament.StartTournamentOnClick; until BattleScene(Clone) 30; " + Won;
		string output = Play.Run(Main(Role) + "call UIGM.OnClick 9; wait 1; call GameMain.EnterTourments; wait 1; call Tournament#2.OnClick; wait 2; screen; click MessageBoxPrefab(Clone)/okBtn2; screen; "
			+ match + match + match + "call SceneTournament.StartTournamentOnClick; wait 1; screen; quit");
		Passed(output);
		Assert.Contains("message text=\"金库每日可胜利3场，失败3场即结束当日挑战\"", Screen(output, 0));
		Assert.Contains("SceneTournament/textName text=\"金库争夺\"", Screen(output, 1));
		Assert.Contains("接收消息 ： 126103", output);
		Assert.Equal(gold + 3 * 100 + 300, a.Gold);
		Assert.Equal(dust + 100, a.Dust);
		string done = Screen(output, 2);
		Assert.Contains("SceneTournament/textWin text=\"3\"", done);
		Assert.Contains("message text=\"恭喜您登顶金库\"", done);
		Assert.Equal(a.Gold, Header(done, "goldText"));
		Assert.Equal(a.Dust, Header(done, "fenchenText"));
	}

	// both of today's barriers of the first difficulty are won (200 gold, 100 dust); the server's next day opens the next
	// difficulty
	[Fact]
	public void StarOceanBarriersPayAndTheNextDifficultyOpensOnANewDay()
	{
		Leveled();
		Account a = server.Find(Role);
		int level = a.XinghaiLevel, gold = a.Gold, dust = a.Dust;
		string barrier = "wait 1; call PveTournament.请求进入战斗; until BattleScene(Clone) 30; " + Won + "click MessageAwardPrefab(Clone)/OkBtn1; wait 1; ";
		string output = Play.Run(Main(Role) + "call GameMain.EnterTourments; wait 1; call Tournament#1.OnClick; wait 3; call PveTourItem#2.OnClick; wait 1; screen; click MessageBoxPrefab(Clone)/okBtn2; "
			+ "call PveTourItem#1.OnClick; " + barrier + "call PveTourItem#2.OnClick; " + barrier + "screen; quit");
		Passed(output);
		Assert.Contains("message text=\"完成<Color=#00ff00>1场</Color>\"", Screen(output, 0));
		string done = Screen(output, 1);
		Assert.Contains("message text=\"前往噩梦星海的大门将于明日开启\"", done);
		Assert.Equal(gold + 200, a.Gold);
		Assert.Equal(dust + 100, a.Dust);
		Assert.Equal(a.Gold, Header(done, "goldText"));
		Assert.Equal(a.Dust, Header(done, "fenchenText"));
		Assert.Equal(level, a.XinghaiLevel);
		server.CrossDay();
		output = Play.Run(Main(Role) + "call GameMain.EnterTourments; wait 1; call SceneTournament.ShowTournament 远征星海; wait 3; call PveTourItem#1.OnClick; wait 1; screen; quit");
		Passed(output);
		Assert.Equal(level + 1, a.XinghaiLevel);
		Assert.Contains("PveTournament/星海难度名称 text=\"噩 梦 星 海\"", Screen(output, 0));
		Assert.Contains("PveTournament/battleNameText text=\"星海噩梦\"", Screen(output, 0));
	}

	// the weekly cup (grade 3): a win pays 周赛每次胜利奖励金钱 (50 gold), a loss bars the deck's races for the week; after the
	// server's next Monday the week's first place (周赛排名奖励配置: 1000 gold, 200 dust) is paid when the cup is next opened
	[Fact]
	public void WeeklyWinAndTheWeeksFirstPlacePay()
	{
		Leveled();
		Account a = server.Find(Role);
		int gold = a.Gold;
		string week = "call UIGM.OnClick 10; wait 1; call GameMain.EnterPvp; until PVPWorldSG 20; wait 2; call PvpControl.OnClick 冠军周赛; wait 2; ";
		string challenge = "click GameMain/GameMainCanvasObj/UIPVPWeekForm(Clone)/挑战按钮; ";
		string output = Play.Run(Main(Role) + week + challenge + "until BattleScene(Clone) 30; " + Won + "screen; " + challenge + "until BattleScene(Clone) 30; until changeBtn 30; "
			+ "call BattleUI_Sys.onChangeCard; until \"EndTurnButton button\" 30; slide BattleScene(Clone)/SurButton 1; call BattleUI_Sys.hoverSurr false; until 失败画面 30; wait 3; "
			+ "call BattleUI_Sys.返回菜单; wait 2; " + challenge + "wait 2; screen; quit");
		Passed(output);
		// the lost deck's races are banned for the week
		Assert.Contains("message text=\"该卡组的种族不能使用\"", Screen(output, 1));
		string won = Screen(output, 0);
		Assert.Contains("UIPVPWeekForm(Clone)/胜利增加金币 text=\"+50\"", won);
		Assert.Equal(gold + 50, a.Gold);
		Assert.Equal(a.Gold, Header(won, "goldText"));
		for (int i = 0; i < 7; i++)
		{
			server.CrossDay();
		}
		// the new day's sign is paid at login, before the first screen
		output = Play.Run(Main(Role) + "screen; " + week + "until +1000 30; wait 1; screen; quit");
		Passed(output);
		string before = Screen(output, 0), after = Screen(output, 1);
		Assert.Equal(1000, Header(after, "goldText") - Header(before, "goldText"));
		Assert.Equal(a.Gold, Header(after, "goldText"));
		// the dust follows once the gold's window is closed
		Assert.Equal(Header(before, "fenchenText") + 200, a.Dust);
		Assert.Null(a.ZhousaiRanking);
	}

	// joining costs t_boxcost's gold way (500 gold, 10 vitality); three draws fill the box; three wins (最大胜利次数) pay 50
	// gold each, and the complete victory opens the three-win box (128103)
	[Fact]
	public void MagicBoxJoinCostsAndItsCompleteVictoryPays()
	{
		Leveled();
		Account a = server.Find(Role);
		int gold = a.Gold, dust = a.Dust, vitality = a.Vitality;
		string match = "call BoxTour.匹配按钮click; until BattleScene(Clone) 30; " + Won;
		string output = Play.Run(Main(Role) + "call UIGM.OnClick 11; wait 1; call GameMain.EnterTourments; wait 1; call BoxTour.Open; wait 2; call BoxTour.报名限制赛; wait 1; "
			+ "click BoxTour/m_inputPowerBtn; wait 5; screen; click MessageBoxPrefab(Clone)/okBtn2; wait 1; call BoxDeckbd.开启Click; wait 3; call BoxDeckbd.自动放入Click; wait 2; "
			+ "call BoxDeckbd.开启Click; wait 3; call BoxDeckbd.自动放入Click; wait 2; call BoxDeckbd.开启Click; wait 3; click MessageBoxPrefab(Clone)/okBtn2; wait 1; "
			+ "call BoxDeckbd.确定Click; wait 1; click MessageBoxPrefab(Clone)/okBtn; wait 2; " + match + match + match + "until BoxTour/总奖励界面 10; screen; quit");
		Passed(output);
		Assert.Equal(gold - 500, Header(Screen(output, 0), "goldText"));
		Assert.Equal(vitality - 10, a.Vitality);
		Assert.Contains("接收消息 ： 128103", output);
		Assert.Equal(3, a.MoheWin);
		Assert.Equal(0, a.MoheOpening);
		string done = Screen(output, 1);
		Assert.Matches("BoxTour/奖品数量 text=\"x\\d+\"", done);
		Assert.Equal(a.Gold, Header(done, "goldText"));
		Assert.Equal(a.Dust, Header(done, "fenchenText"));
		// the three-win box: 200-300 gold or 100-150 dust
		Assert.InRange(a.Gold - (gold - 500 + 3 * 50) + a.Dust - dust, 100, 300);
	}

	// a ranked match of two rounds, units placed in the first, then its replay from the list: the step controls set the recorded
	// round snapshots (on to round 2, back to round 1), and playing on brings in round 1's units of both sides and runs to the
	// opponent's surrender
	[Fact]
	public void ReplayOfAPlayedBattleStepsThroughItsRoundsToItsEnd()
	{
		Leveled();
		string data = Play.NewDataPath();
		string output = Play.Run(Main(Role) + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 历练之地; wait 2; "
			+ "click " + Pvp + "matching; until BattleScene(Clone) 30; until changeBtn 30; call BattleUI_Sys.onChangeCard; until \"EndTurnButton button\" 30; wait 1; "
			+ "drag " + Hand + "#4/et BattleScene(Clone)/BurnZone; drag " + Hand + "#1/et BattleScene(Clone)/P1Arm/CELLS0; drag " + Hand + "#2/et BattleScene(Clone)/P1Arm/CELLS1; "
			+ "click BattleScene(Clone)/EndTurnButton; wait 1; until \"EndTurnButton button\" 30; call UIGM.OnClick 200; until battle_win 30; wait 3; call BattleUI_Sys.返回菜单; wait 2; "
			+ "call GameMain.EnterReplay; until 模式甲 20; wait 1; click ReplayControl/content/prefabVideo(Clone)/playBtn; until BattleScene(Clone) 30; wait 4; "
			+ "call BattleUI_Sys.RepNext; wait 1; call BattleUI_Sys.RepNext; wait 1; call BattleUI_Sys.RepBack; wait 1; call BattleUI_Sys.RepPlay; wait 12; until 玩家投降 60; wait 1; "
			+ "call BattleUI_Sys.RepStop; wait 2; screen; quit", data);
		Passed(output);
		Assert.Contains("接收消息 ： 119101", output);
		string log = BattleLog(data);
		Assert.Contains("战场信息  回合数 == 2 阶段 == 部署阶段", log);
		Assert.Contains("战场信息  回合数 == 1 阶段 == 部署阶段", log);
		Assert.Contains("玩家操作记录类型.投降  玩家投降", log);
		// the replay's round 1, played on from the step back, brings in the units that entered in the fight, both sides'
		string[] logs = Directory.GetFiles(data, "*.txt").Select(File.ReadAllText).ToArray();
		string live = logs.Single(x => x.Contains("进入战斗")), replay = logs.Single(x => x.Contains("录像推移"));
		string[] entries = Regex.Matches(live, @"\S+\(x\dy\d\) 进场").Select(m => m.Value).ToArray();
		Assert.Contains(entries, x => x.Contains("(x3"));
		Assert.Contains(entries, x => !x.Contains("(x3"));
		Assert.Equal(entries, Regex.Matches(replay.Substring(replay.LastIndexOf("录像推移")), @"\S+\(x\dy\d\) 进场").Select(m => m.Value));
		Assert.DoesNotContain("BattleScene(Clone)", Screen(output, 0));
	}

	// the text of an object on a screen, its colour tags left out
	static string Text(string screen, string path)
	{
		return Regex.Replace(Regex.Match(screen, Regex.Escape(path) + " text=\"([^\"]*)\"").Groups[1].Value, "<[^>]+>", "");
	}

	// a countdown's seconds on two screens 3 s apart: it runs down by the seconds between, to a change on the hour; the label says
	// whether the mode is open until then (the window holds the hour before the change) or opens then
	static void Counts(string first, string second, string path, string label, string open, string closed, Func<int, bool> window)
	{
		int[] t = new[] { first, second }.Select(x => Regex.Matches(Text(x, path), "\\d+").Aggregate(0, (n, d) => n * 60 + int.Parse(d.Value))).ToArray();
		Assert.InRange(t[0] - t[1], 2, 10);
		int change = DateTime.UtcNow.AddSeconds(t[1] + 1800).Hour;
		Assert.Contains(window((change + 23) % 24) ? open : closed, Text(first, label));
	}

	// each window of MiscDatas opens and closes on the hour: ranked matches and the magic box in odd UTC hours, the treasury in even
	// ones, the weekly cup from 12 to 24 UTC; a role at fun level 10 with every card (the GM panel) sees each countdown run
	[Fact]
	public void ModeCountdownsRunToTheirWindowsNextChange()
	{
		MakeRole("mdtime01", "时间甲");
		string output = Play.Run(Main("mdtime01") + "call UIGM.OnClick 24; call UIGM.OnClick 6; wait 2; call GameMain.EnterPvp; until PVPWorldSG 20; wait 2; screen; wait 3; screen; "
			+ "call PvpControl.OnBackClicked; call GameMain.EnterTourments; wait 1; call Tournament#2.OnClick; wait 2; click MessageBoxPrefab(Clone)/okBtn2; wait 1; screen; wait 3; screen; "
			+ "call SceneTournament.HideTournament; call BoxTour.Open; wait 2; screen; wait 3; screen; quit");
		Passed(output);
		string[] s = Enumerable.Range(0, 6).Select(i => Screen(output, i)).ToArray();
		string ranked = Pvp + "积分赛_倒计时标题";
		Counts(s[0], s[1], ranked, ranked, "活动结束倒计时", "积分赛开启倒计时", h => h % 2 == 1);
		Counts(s[2], s[3], "SceneTournament/textCountdown", "SceneTournament/countDownTitle", "活动结束倒计时", "活动开放倒计时", h => h % 2 == 0);
		Counts(s[4], s[5], "BoxTour/倒计时", "BoxTour/倒计时", "活动倒计时", "后开启", h => h % 2 == 1);
		string[] runs = Leveled();
		Counts(Screen(runs[1], 0), Screen(runs[1], 1), Pvp + "PVPWeekLvText", Pvp + "PVPWeekLvText", "本轮倒计时", "下轮倒计时", h => h >= 12);
	}

	// each lock names its condition (t_function): the fun match two campaign wins (34), the magic box 31 cards (9), the star ocean
	// fun level 2 (10); the second campaign win opens the fun match
	[Fact]
	public void LockedModesAreRefusedByClientAndServer()
	{
		MakeRole("mdlock01", "未解锁甲");
		string output = Play.Run(Main("mdlock01") + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 世界联赛; wait 1; call PvpControl.OnClick 历练之地; wait 1; "
			+ "click GameMain/GameMainCanvasObj/UIPVPForm(Clone)/matching; wait 3; call GameMain.EnterTourments; wait 1; call BoxTour.Open; wait 2; call Tournament#1.OnClick; wait 1; screen; "
			+ "call UIGM.OnClick 15; wait 2; call SceneTournament.HideTournamentList; call GameMain.EnterTourments; wait 2; screen");
		Assert.Contains("exit=0", output);
		string screen = Screen(output, 0);
		Assert.Contains("message text=\"历练等级3级解锁世界联赛\"", screen);
		Assert.Contains("message text=\"战役胜利2场解锁历练之路（0/2）\"", screen);
		// the server answers 3
		Assert.Contains("message text=\"抱歉，未解锁该功能\"", screen);
		Assert.Contains("message text=\"卡牌数量达到31张解锁梅基的幻术盒\"", screen);
		Assert.Contains("message text=\"历练等级2级解锁远征星海\"", screen);
		Assert.Contains("imageTournamentList/远征星海活动/TextPrompt text=\"历练等级2级解锁\"", screen);
		Assert.Contains("imageTournamentList/金库活动/TextPrompt text=\"<color=#fd979dff>历练等级4级解锁</color>\"", screen);
		// the list shown again after the GM panel's fun level: both entries open, the treasury with its open time
		string unlocked = Screen(output, 1);
		Assert.DoesNotMatch("TextPrompt text=\"[^\"]*级解锁", unlocked);
		Assert.Matches("imageTournamentList/金库活动/TextOpenTime text=\"[^\"]*(开放时间  \\d\\d:\\d\\d-\\d\\d:\\d\\d|活动进行中)", unlocked);
		Assert.DoesNotContain("接收消息 ： 105101", output);
		Assert.DoesNotContain("发送消息ID：128202", output);
		string fun = "call ScenePVE.BackHome; call ScenePVE.BackHome; call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 历练之地; wait 1; ";
		string campaign = "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; " + WonBattle + fun;
		output = Play.Run(Main("mdlock01") + campaign + "screen; click MessageBoxPrefab(Clone)/okBtn2; call PvpControl.OnBackClicked; " + campaign
			+ "click " + Pvp + "matching; until BattleScene(Clone) 30; " + Won + "quit");
		Passed(output);
		Assert.Contains("message text=\"战役胜利2场解锁历练之路（1/2）\"", Screen(output, 0));
	}
}
