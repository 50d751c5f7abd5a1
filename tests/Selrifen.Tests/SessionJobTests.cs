using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using LocalServer;
using Xunit;

// The session jobs, each driven through the player as a user would, against the in-process server.
[Collection("Game")]
public class SessionJobTests : GameTest
{
	public SessionJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	// a role past the tutorial, logged in again
	static string NewRole(string account, string name)
	{
		MakeRole(account, name);
		return Login(account) + "until GameMain/ 60; wait 2; ";
	}

	// the vitality countdown (from the server clock) of a player who has spent vitality, shown on the war map
	[Fact]
	public void HeartbeatKeepsTheServerClockAndTheLinkAlive()
	{
		string output = Play.Run(NewRole("sbheart01", "心跳甲") + "wait 11; "
			+ "call UIGM.OnClick 1; type UIGM/mChatInput \"&addenergy -10\"; call UIGM.SendMsg; wait 5; "
			+ "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; call WarMap.OnPressMp; wait 1; screen");
		Assert.Contains("exit=0", output);
		string after = output.Substring(output.IndexOf("> wait 11"));
		Assert.Contains("发送消息ID：100201", after);
		Assert.True(after.IndexOf("接收消息 ： 100101") > after.IndexOf("发送消息ID：100201"));
		Assert.DoesNotContain("reconnectObj", after);
		Match left = Regex.Match(Screen(output, 0), @"活力值恢复倒计时(\d\d):(\d\d):(\d\d)");
		Assert.True(left.Success, Screen(output, 0));
		int seconds = int.Parse(left.Groups[1].Value) * 3600 + int.Parse(left.Groups[2].Value) * 60 + int.Parse(left.Groups[3].Value);
		Assert.InRange(seconds, 1800 - 60, 1800 - 6);
	}

	[Fact]
	public void DroppedLinkReconnectsToTheMainScreen()
	{
		string login = NewRole("sbdrop01", "断线甲");
		Task<string> run = Task.Run(() => Play.Run(login + "until MessageTipControl/reconnectObj 60; wait 12; screen"));
		WaitFor("sbdrop01", x => x.Name == "断线甲" && x.GsLink != null);
		Thread.Sleep(2000);
		server.Drop();
		WaitFor("sbdrop01", x => x.Session != null && x.GsLink != null, 60);
		string output = run.Result;
		Assert.Contains("exit=0", output);
		Assert.Equal(2, Count(output, "[Scene] GameMain"));
		string screen = Screen(output, 0);
		Assert.Contains("GameMain/", screen);
		Assert.DoesNotContain("reconnectObj", screen);
	}

	// the next login, as another account, links its own account on the second link (the GM result, the test panel's money)
	[Fact]
	public void BackKeyClosesTheFormThenRunsTheBackActionThenLogsOut()
	{
		MakeRole("sbback02", "返回乙");
		string output = Play.Run(NewRole("sbback01", "返回甲")
			+ "call GameMain.ShowSetUI true; key Escape; screen; call SceneTournament.ShowTournamentList; screen; key Escape; screen; key Escape; until 即将退出游戏返回登录页面 5; click MessageBoxPrefab(Clone)/okBtn; until Title/inputLoginAccount 30; wait 1; "
			+ Login("sbback02") + "until GameMain/ 60; wait 2; call UIGM.OnClick 1; until 11099 10; call GameMain.EnterShop; wait 2; "
			+ "type playerProperty/TempAddCoinInput 50; type playerProperty/TempAddDiamondInput 0; type playerProperty/TempAddCrystalInput 0; call playerProperty.AddMoney; wait 2; call ShopControl.BackOnClick; "
			+ "call GameMain.ShowSetUI true; call GameSetting.QuitLoginOnClick; until 即将退出游戏返回登录页面 5; click MessageBoxPrefab(Clone)/okBtn; until Title/inputLoginAccount 30; wait 1");
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("GameMain/m_setPanel", Screen(output, 0));
		Assert.Contains("\nSceneTournament/canvas\n", Screen(output, 1));
		Assert.DoesNotContain("\nSceneTournament/canvas\n", Screen(output, 2));
		Assert.Equal(2, Count(output, "发送消息ID：101202"));
		Assert.Equal(3, Count(output, "[Scene] Title"));
		Account a = server.Find("sbback01");
		Assert.Null(a.Session);
		Assert.False(a.Dropped);
		Assert.Equal(11149, server.Find("sbback02").Gold);
	}

	[Fact]
	public void SecondLoginElsewhereAndForcedLogoutReturnToTheTitle()
	{
		string login = NewRole("sbkick01", "顶号甲");
		Task<string> first = Task.Run(() => Play.Run(login
			+ "until 您的账号已在其他设备上登录 60; click MessageBoxPrefab(Clone)/okBtn2; until Title/inputLoginAccount 30; wait 12"));
		WaitFor("sbkick01", x => x.Name == "顶号甲" && x.GsLink != null);
		Thread.Sleep(8000);
		Task<string> second = Task.Run(() => Play.Run(Login("sbkick01")
			+ "until GameMain/ 60; until 您的账号因违规已被封禁，请联系客服人员 60; click MessageBoxPrefab(Clone)/okBtn2; until Title/inputLoginAccount 30; wait 12"));
		string output = first.Result;
		Assert.Contains("exit=0", output);
		Assert.Equal(2, Count(output, "[Scene] Title"));
		Assert.DoesNotContain("发送消息ID：100201", output.Substring(output.LastIndexOf("[Scene] Title")));
		WaitFor("sbkick01", x => x.GsLink != null && x.Session != null);
		Thread.Sleep(1000);
		server.Kick(RalsaRa.账号注销结果.账号被封禁);
		// the kicked client's main link closes on the Title, while it is still running
		WaitFor("sbkick01", x => x.Session == null, 20);
		Assert.False(second.IsCompleted);
		output = second.Result;
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("[Exception]", output);
		Assert.Equal(2, Count(output, "[Scene] Title"));
		Assert.DoesNotContain("发送消息ID：100201", output.Substring(output.LastIndexOf("[Scene] Title")));
	}

	// a new day brings the day's sign (the pop-up of its reward, 50 dust on day 2) and the gifts again
	[Fact]
	public void NewDayBringsTheSignInAndTheGiftsAgain()
	{
		// the role's first day is signed in the run that makes it
		string login = NewRole("sbday01", "新日甲");
		Task<string> run = Task.Run(() => Play.Run(login + "wait 2; screen; until SignCanvas(Clone) 60; wait 3; screen"));
		Account a = WaitFor("sbday01", x => x.Session != null && x.SignTimes == 1);
		Thread.Sleep(10000);
		server.CrossDay();
		string output = run.Result;
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("[Exception]", output);
		Assert.DoesNotContain("SignCanvas(Clone)", Screen(output, 0));
		Assert.Contains("MessageAwardPrefab(Clone)/Icon1 sprite=dust_big", Screen(output, 1));
		Assert.Equal(2, Count(output, "发送消息ID：114202"));
		Assert.Equal(2, a.SignTimes);
		Assert.Equal(1, a.SignDeal);
	}

	[Fact]
	public void PauseAndFocusSwitchTheOnlineState()
	{
		string login = NewRole("sbpause01", "暂停甲");
		Task<string> run = Task.Run(() => Play.Run(login + "wait 2; pause on; focus off; wait 3; pause off; focus on; wait 2; quit"));
		WaitFor("sbpause01", x => x.Name == "暂停甲" && x.Show().Online == 1);
		WaitFor("sbpause01", x => x.Show().Online == 0, 30);
		Session s = WaitFor("sbpause01", x => x.Session != null && x.Show().Online == 1, 10).Session;
		Assert.Contains("exit=0", run.Result);
		// the quit from the main screen reaches the server (100203) before the link closes
		Assert.True(s.Away);

		// a device loses the focus before it pauses: the stop goes out with the pause, not on the way back
		string output = Play.Run(NewRole("sbpause02", "暂停乙") + "wait 2; focus off; pause on; wait 1; pause off; focus on; wait 1; quit");
		Assert.Contains("exit=0", output);
		Assert.Matches(@"> pause on\n(\[Log\].*\n)*\[Log\] C2S_玩家关闭游戏\n", output);
	}

	[Fact]
	public void AudioSettingsAndLanguageLastAcrossARestart()
	{
		// the role is made on this device: its creation writes the sound setting that the settings panel reads back
		string dataPath = Play.NewDataPath();
		MakeRole("sbset01", "设置甲", dataPath);
		string output = Play.Run(Login("sbset01") + "until GameMain/ 60; wait 2; call GameMain.ShowSetUI true; toggle GameMain/m_setPanel/BgmToggle off; call GameSetting.BgmToggleChange; slide GameMain/m_setPanel/soundSlider 0.25; call GameSetting.SoundSliderChange; "
			+ "pick GameMain/LanguagePanel/LanguageDropDown 1; call GameMain.切换语言; screen; click MessageBoxPrefab(Clone)/okBtn; until Title/inputLoginAccount 30", dataPath);
		Assert.Contains("exit=0", output);
		Assert.Contains("MessageBoxPrefab(Clone)/message text=\"The new language takes effect after a restart\"", Screen(output, 0));
		output = Play.Run(Login("sbset01") + "until GameMain/ 60; wait 2; call GameMain.ShowSetUI true; screen", dataPath);
		Assert.Contains("exit=0", output);
		string screen = Screen(output, 0);
		Assert.Contains("GameMain/m_setPanel/BgmToggle toggle=off", screen);
		Assert.Contains("GameMain/m_setPanel/BgmSlider slider=1", screen);
		Assert.Contains("GameMain/m_setPanel/soundToggle toggle=on", screen);
		Assert.Contains("GameMain/m_setPanel/soundSlider slider=0.25", screen);
		Assert.Contains("GameMain/LanguagePanel/LanguageDropDown dropdown=1", screen);
	}
}
