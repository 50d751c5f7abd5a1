using System;
using System.Linq;
using System.Threading;
using LocalServer;
using Xunit;

// The PVP modes and replays (B5-B11), each driven through the player as a user would, against the in-process server.
// A first run makes the role; the account's standing (fun-match wins, level) is then set on the server as earlier
// play would have left it, and a second run logs in and plays the job.
[Collection("Game")]
public class ModeJobTests : GameTest
{
	public ModeJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	static string Login(string account)
	{
		return "until textVersion 60; type Title/inputLoginAccount " + account + "; type Title/inputLoginPassword secret01; call Title.DoLogin; ";
	}

	Account NewRole(string account, string name, Action<Account> standing)
	{
		string output = Play.Run(Login(account) + "until CreatePlayer 30; type CreatePlayer/inputName " + name + "; call CreatePlayer.点击创建角色按钮; until GameMain/ 60; wait 1; quit");
		Assert.Contains("exit=0", output);
		Account a = server.Find(account);
		standing(a);
		return a;
	}

	static string Main(string account)
	{
		return Login(account) + "until GameMain/ 60; wait 2; ";
	}

	[Fact]
	public void RankedHubScoreMatchAndResult()
	{
		NewRole("mdrank01", "排位甲", a => a.YuleWinTimes = 8);
		string output = Play.Run(Main("mdrank01") + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 世界联赛; until \"0/ 100\" 20; wait 1; screen; "
			+ "click GameMain/GameMainCanvasObj/UIPVPWorldForm(Clone)/m_matchBtn; until BattleScene(Clone) 30; wait 3; call BattleUI_Sys.发起投降; wait 5; screen");
		Assert.Contains("exit=0", output);
		string hub = Screen(output, 0);
		Assert.Contains("UIPVPWorldForm(Clone)/TextRankScore text=\"0/ 100\"", hub);
		Assert.Contains("UIPVPWorldForm(Clone)/TextPlayerRank text=\"段位1\"", hub);
		Assert.Contains("接收消息 ： 121102", output);
		Account a = server.Find("mdrank01");
		Assert.Equal(0, a.Score);
		Assert.Equal(0, a.WinStreak);
		Assert.Single(a.Records);
	}

	[Fact]
	public void FunMatchResultAndItsReplay()
	{
		NewRole("mdfun01", "历练甲", a => { a.Level = 2; a.YuleWinTimes = 3; });
		string output = Play.Run(Main("mdfun01") + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 历练之地; until \"Lv2 - 娱乐学徒\" 20; "
			+ "click GameMain/GameMainCanvasObj/UIPVPForm(Clone)/matching; until BattleScene(Clone) 30; wait 3; call BattleUI_Sys.发起投降; wait 5; "
			+ "call BattleUI_Sys.返回菜单; wait 2; call GameMain.EnterReplay; until 历练甲 20; wait 1; screen; "
			+ "click ReplayControl/content/prefabVideo(Clone)/playBtn; wait 3; call BattleUI_Sys.RepPlay; call BattleUI_Sys.RepFast; wait 8; screen");
		Assert.Contains("exit=0", output);
		Assert.Contains("接收消息 ： 125102", output);
		Account a = server.Find("mdfun01");
		Assert.Equal(3, a.YuleWinTimes);
		Assert.Single(a.Records);
		string list = Screen(output, 0);
		Assert.Contains("loserName text=\"历练甲\"", list);
		Assert.Contains("接收消息 ： 119101", output);
		Assert.Contains("BattleScene(Clone)", Screen(output, 1));
	}

	[Fact]
	public void TreasuryShowsTodaysWinsAndLossesLeft()
	{
		NewRole("mdvault01", "金库甲", a => { a.YuleWinTimes = 13; a.JinkuWin = 2; a.JinkuFail = 1; a.ModeDay = DateTime.Now.Date; });
		string output = Play.Run(Main("mdvault01") + "call GameMain.EnterTourments; wait 1; call SceneTournament.ShowTournament 金库争夺; wait 3; screen");
		Assert.Contains("exit=0", output);
		Assert.Contains("接收消息 ： 126101", output);
		string screen = Screen(output, 0);
		Assert.Contains("SceneTournament/imageTournament", screen);
		// open: today's wins and the losses left; closed: dashes
		Assert.Contains(IsTreasuryOpen() ? "SceneTournament/textLose text=\"2\"" : "SceneTournament/textLose text=\"<color=#ffffff>-</color>\"", screen);
	}

	static bool IsTreasuryOpen()
	{
		return (DateTime.UtcNow - DateTime.UnixEpoch).TotalMinutes % 120 < 60;
	}

	[Fact]
	public void StarOceanShowsTodaysBarriers()
	{
		NewRole("mdocean01", "星海甲", a => a.YuleWinTimes = 3);
		string output = Play.Run(Main("mdocean01") + "call GameMain.EnterTourments; wait 1; call SceneTournament.ShowTournament 远征星海; wait 3; "
			+ "call PveTournament.显示关卡信息 2 1; wait 1; screen");
		Assert.Contains("exit=0", output);
		Assert.Contains("接收消息 ： 129103", output);
		string screen = Screen(output, 0);
		Assert.Contains("PveTournament/PveTourCanvas", screen);
		Assert.Contains("battleNameText text=\"星海前哨\"", screen);
	}

	[Fact]
	public void WeeklyOpensWithItsRecord()
	{
		NewRole("mdweek01", "周赛甲", a => { a.MaxGrade = 3; a.ZhousaiWin = 2; });
		string output = Play.Run(Main("mdweek01") + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 冠军周赛; wait 3; screen");
		Assert.Contains("exit=0", output);
		Assert.Contains("接收消息 ： 127101", output);
		Assert.Contains("UIPVPWeekForm(Clone)", Screen(output, 0));
	}

	[Fact]
	public void MagicBoxJoinDrawSaveAndMatch()
	{
		NewRole("mdbox01", "魔盒甲", a => a.Level = 5);
		string output = Play.Run(Main("mdbox01") + "call GameMain.EnterTourments; wait 1; call BoxTour.Open; wait 2; call BoxTour.报名限制赛; wait 1; "
			+ "click BoxTour/m_inputPowerBtn; wait 5; click MessageBoxPrefab(Clone)/okBtn2; wait 1; call BoxDeckbd.开启Click; wait 3; call BoxDeckbd.自动放入Click; wait 2; "
			+ "call BoxDeckbd.开启Click; wait 3; call BoxDeckbd.自动放入Click; wait 2; screen; "
			+ "call BoxDeckbd.开启Click; wait 3; click MessageBoxPrefab(Clone)/okBtn2; wait 1; call BoxDeckbd.确定Click; wait 1; click MessageBoxPrefab(Clone)/okBtn; wait 2; "
			+ "call BoxTour.匹配按钮click; until BattleScene(Clone) 30; wait 3; call BattleUI_Sys.发起投降; wait 5");
		Assert.Contains("exit=0", output);
		Assert.Contains("剩余包数 text=\"1/3\"", Screen(output, 0));
		Account a = server.Find("mdbox01");
		// joined for 500 gold (of 1000 and the day's sign 100) and 10 vitality; two draws filled the box, the third was saved without a change
		Assert.Equal(600, a.Gold);
		Assert.Equal(20, a.MoheCards.Count);
		Assert.Equal(3, a.MoheDraws);
		Assert.Empty(a.MoheSelect);
		Assert.Contains("接收消息 ： 128102", output);
		Assert.Equal(1, a.MoheFail);
		Assert.Equal(1, a.MoheOpening);
	}

	[Fact]
	public void LockedModesAreRefusedByClientAndServer()
	{
		NewRole("mdlock01", "未解锁甲", a => { });
		string output = Play.Run(Main("mdlock01") + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 1; call PvpControl.OnClick 世界联赛; wait 1; "
			+ "click GameMain/GameMainCanvasObj/UIPVPForm(Clone)/matching; wait 3; call GameMain.EnterTourments; wait 1; call BoxTour.Open; wait 2; screen");
		Assert.Contains("exit=0", output);
		string screen = Screen(output, 0);
		Assert.Contains("message text=\"历练等级3级解锁世界联赛\"", screen);
		// the fun match needs level 2 (t_function 34): the server answers 3
		Assert.Contains("message text=\"抱歉，未解锁该功能\"", screen);
		Assert.Contains("message text=\"魔盒解锁卡牌数量达到5\"", screen);
		Assert.DoesNotContain("接收消息 ： 105101", output);
		Assert.DoesNotContain("发送消息ID：128202", output);
	}

	[Fact]
	public void RankedSeasonEndPaysTheGradeRewardAndResetsTheScore()
	{
		int season = DateTime.UtcNow.Year * 12 + DateTime.UtcNow.Month;
		Account a = NewRole("mdseason01", "赛季甲", x => { x.Score = 250; x.MaxGrade = 2; x.Season = season - 1; x.ModeDay = DateTime.Now.Date.AddDays(-1); });
		int gold = a.Gold;
		string output = Play.Run(Main("mdseason01") + "call GameMain.EnterPvp; until PVPWorldSG 20; wait 3; screen");
		Assert.Contains("exit=0", output);
		Assert.Contains("接收消息 ： 121103", output);
		Assert.Contains("接收消息 ： 121105", output);
		// grade 2 (t_arenaRank: 100 + 200 wide) pays [[0,200]]
		Assert.Equal(0, a.Score);
		Assert.Equal(gold + 200, a.Gold);
		Assert.Equal(season, a.Season);
		Assert.Contains("MessageAwardPrefab", Screen(output, 0));
	}
}
