using System.Text.RegularExpressions;
using Xunit;

// Login, role creation, the main screen, message boxes and tips, played through the player stand-in.
[Collection("Game")]
public class LoginJobTests : GameTest
{
	const string Boot = "until textVersion 60; ";

	public LoginJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	static string Login(string account, string password = "secret01")
	{
		return "type Title/inputLoginAccount " + account + "; type Title/inputLoginPassword " + password + "; call Title.DoLogin; ";
	}

	static string CreateRole(string account, string name)
	{
		return Boot + Login(account) + "until CreatePlayer/inputName; type CreatePlayer/inputName " + name
			+ "; call CreatePlayer.点击创建角色按钮; until GameMain/playerNameForm/playerName 40; ";
	}

	static void Passed(string output)
	{
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("FAIL:", output);
		Assert.DoesNotContain("[Exception]", output);
	}

	[Fact]
	public void AccountLoginChecksTheAccountAndPasswordThenOpensRoleCreation()
	{
		string output = Play.Run(Boot + Login("abc") + Login("abcdefghijklmnopq") + Login("ab_cd") + Login("abcdé")
			+ Login("lj05acct", "12345") + "screen; " + Login("lj05acct") + "until CreatePlayer/inputName");
		Passed(output);
		string boxes = output.Substring(0, output.IndexOf("until CreatePlayer"));
		Assert.Equal(2, Count(boxes, "message text=\"账号只能为4-16个字符\""));
		Assert.Equal(2, Count(boxes, "message text=\"账号只能为英文字符和数字的组合\""));
		Assert.Equal(1, Count(boxes, "message text=\"密码为6-16个字符\""));
		Assert.Contains("[Scene] CreatePlayer", output);
		Assert.Null(server.Find("abc"));
		Assert.Equal("", server.Find("lj05acct").Name);

		// a server in debug lets in only the accounts of the whitelist (t_name)
		string debug = Play.Assets("\"status\": \"open\"", "\"status\": \"debug\"");
		output = Play.Run(Boot + Login("lj05other") + "until 服务器维护中 10; click MessageBoxPrefab(Clone)/okBtn2; " + Login("tester") + "until CreatePlayer/inputName", assets: debug);
		Passed(output);
		Assert.Null(server.Find("lj05other"));
		Assert.NotNull(server.Find("tester"));
	}

	[Fact]
	public void SdkLoginTakesTheServerListAndLogsTheSdkUserIn()
	{
		string output = Play.Run(Boot + "call Title.好玩登陆; until CreatePlayer/inputName");
		Passed(output);
		Assert.Contains("刷新服务器列表", output);
		Assert.NotNull(server.Find("sdktest01"));
	}

	[Fact]
	public void LoginFailuresShowTheCodesBoxAndGiveTheLoginBack()
	{
		string data = Play.NewDataPath();
		Passed(Play.Run(Boot + Login("lj07fail") + "until CreatePlayer/inputName", data));
		string refused = Play.Run(Boot + Login("lj07fail", "elsewhere") + "until 登录读取帐号失败; click MessageBoxPrefab(Clone)/okBtn2; wait 0.2; screen", data);
		Passed(refused);
		Assert.Contains("Title/goLogin", refused.Substring(refused.LastIndexOf("> screen")));
		Assert.DoesNotContain("[Scene] CreatePlayer", refused);

		server.Stop();
		string unreachable;
		try
		{
			unreachable = Play.Run(Boot + "call Title.好玩登陆; until 无法连接网络; wait 2; screen; click MessageBoxPrefab(Clone)/okBtn2; wait 0.2; screen");
		}
		finally
		{
			server.Start();
		}
		Passed(unreachable);
		string before = Screen(unreachable, 0), after = Screen(unreachable, 1);
		Assert.Equal(1, Count(before, "MessageBoxPrefab(Clone)/message text="));
		Assert.DoesNotContain("Title/LoginBtnObj", before);
		Assert.DoesNotContain("MessageBoxPrefab(Clone)", after);
		Assert.Contains("Title/LoginBtnObj", after);

		// the second link cannot connect: the maintenance text that the server's download host serves, then the Title
		string gsDown = Play.Assets("\"gsport\": \"17011\"", "\"gsport\": \"17019\"");
		server.Maintenance = "停服维护中，请稍后再来";
		string maintenance;
		try
		{
			maintenance = Play.Run(Boot + Login("lj07main") + "until 停服维护中，请稍后再来 60; wait 2; screen; click MessageBoxPrefab(Clone)/okBtn2; until Title/inputLoginAccount 30; wait 1; screen", assets: gsDown);
		}
		finally
		{
			server.Maintenance = null;
		}
		Passed(maintenance);
		Assert.Equal(1, Count(Screen(maintenance, 0), "MessageBoxPrefab(Clone)/message text="));
		Assert.DoesNotContain("MessageBoxPrefab(Clone)", Screen(maintenance, 1));
		Assert.Equal(2, Count(maintenance, "[Scene] Title"));
	}

	[Fact]
	public void CreateRoleChecksTheNameAndEntersTheMainScreen()
	{
		string output = Play.Run(Boot + Login("lj08first") + "until CreatePlayer/inputName; "
			+ "call CreatePlayer.点击创建角色按钮; type CreatePlayer/inputName a; call CreatePlayer.点击创建角色按钮; "
			+ "type CreatePlayer/inputName abcdefghijklm; call CreatePlayer.点击创建角色按钮; "
			+ "type CreatePlayer/inputName \"ab cd\"; call CreatePlayer.点击创建角色按钮; "
			+ "type CreatePlayer/inputName 小笨蛋; call CreatePlayer.点击创建角色按钮; screen; "
			+ "type CreatePlayer/inputName 先行者; call CreatePlayer.点击创建角色按钮; until GameMain/playerNameForm/playerName 40; screen");
		Passed(output);
		string boxes = output.Substring(0, output.IndexOf("type CreatePlayer/inputName 先行者"));
		Assert.Contains("message text=\"角色名不能为空\"", boxes);
		Assert.Contains("message text=\"角色名太短\"", boxes);
		Assert.Contains("message text=\"角色名太长\"", boxes);
		Assert.Contains("message text=\"角色名不能包含系统字符空格\"", boxes);
		Assert.Contains("message text=\"您输入的字符中含有敏感词汇请重新输入\"", boxes);
		Assert.DoesNotContain("101203", boxes);
		Assert.Contains("GameMain/playerNameForm/playerName text=\"先行者\"", output);
		Assert.Equal("先行者", server.Find("lj08first").Name);

		string taken = Play.Run(Boot + Login("lj08second") + "until CreatePlayer/inputName; type CreatePlayer/inputName 先行者; "
			+ "call CreatePlayer.点击创建角色按钮; until 名字重复; wait 1; screen");
		Passed(taken);
		Assert.Contains("CreatePlayer/inputName", taken.Substring(taken.LastIndexOf("> screen")));
		Assert.Equal("", server.Find("lj08second").Name);
	}

	[Fact]
	public void ANamedAccountGoesStraightToTheMainScreenWithTheStateTheServerPushes()
	{
		string data = Play.NewDataPath();
		Passed(Play.Run(CreateRole("lj09acct", "守望者") + SkipGuide, data));
		LocalServer.Account a = server.Find("lj09acct");
		string output = Play.Run(Boot + "call Title.DoLogin; until GameMain/playerNameForm/playerName 40; wait 4; screen; call UIPlayerNameForm.OnOpenHeadIonc; wait 1; screen", data);
		Passed(output);
		Assert.DoesNotContain("[Scene] CreatePlayer", output);
		string screen = output.Substring(output.IndexOf("> screen"), output.LastIndexOf("> screen") - output.IndexOf("> screen"));
		Assert.DoesNotContain("GameMain/playerHeadIconForm", screen);
		Assert.DoesNotContain("MessageTipControl/loadingBattleObj", screen);
		Assert.Contains("GameMain/playerNameForm/playerName text=\"守望者\"", screen);
		Assert.Contains("GameMain/playerNameForm/goldText text=\"" + a.Gold + "\"", screen);
		Assert.Contains("GameMain/playerNameForm/fenchenText text=\"" + a.Dust + "\"", screen);
		Assert.Contains("GameMain/m_taskcontrol/mDailyValue text=\"" + a.DayLiveness + "\"", screen);
		Assert.Contains("taskDesc text=\"登录游戏\"", screen);
		Assert.Equal(4, Regex.Matches(output.Substring(output.LastIndexOf("> screen")), @"GameMain/playerHeadIconForm/headList/headGrid/headItem\d/icon sprite").Count);
	}

	[Fact]
	public void TipsShowAndGoAway()
	{
		MakeRole("lj17acct", "传令兵");
		string output = Play.Run(Boot + Login("lj17acct") + "until GameMain/playerNameForm/playerName 40; call GameMain.ShowSocialUI true; "
			+ "click GameMain/GameMainCanvasObj/UISocialForm(Clone)/m_friendBtn; click GameMain/GameMainCanvasObj/UISocialForm(Clone)/m_challengeBtn; "
			+ "screen; wait 3; screen");
		Passed(output);
		int last = output.LastIndexOf("> screen");
		Assert.Contains("MessageTipControl/MessageTip(Clone)/tipText text=\"请先添加好友\"", output.Substring(0, last));
		Assert.DoesNotContain("MessageTip(Clone)", output.Substring(last));
	}
}
