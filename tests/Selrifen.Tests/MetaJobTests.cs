using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using LocalServer;
using Xunit;

// The meta jobs M6-M17 (tasks, achievements, mail, friends, chat, challenges, rank list, sign-in, welfare, profile,
// announcements, GM and test panels), each driven through the player from the main screen, against the in-process server.
[Collection("Game")]
public class MetaJobTests : GameTest
{
	public MetaJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	static string NewRole(string account, string name)
	{
		return "until textVersion 60; type Title/inputLoginAccount " + account + "; type Title/inputLoginPassword secret01; call Title.DoLogin; "
			+ "until CreatePlayer 30; type CreatePlayer/inputName " + name + "; call CreatePlayer.点击创建角色按钮; until GameMain/playerNameForm/playerName 60; wait 2; ";
	}

	static void Passed(string output)
	{
		Assert.Contains("exit=0", output);
		Assert.DoesNotContain("FAIL:", output);
	}

	[Fact]
	public void M6_TasksShowDailyAndWeeklyProgressAndPayTheirRewardAndLiveness()
	{
		Task<string> run = Task.Run(() => Play.Run(NewRole("mtask01", "任务甲")
			+ "until 完成3场战斗 30; call GameMain.EnterTask; until 3/3 30; wait 1; screen; call TaskDetail.GetRewardOnClick; until FinishObj 10; wait 1; screen; "
			+ "call TaskControl.TaskButton 1; wait 1; screen"));
		Account a = WaitFor("mtask01", x => x.Name == "任务甲" && x.Session != null);
		Thread.Sleep(3000);
		server.Progress(a, 101, 3);
		string output = run.Result;
		Passed(output);
		string daily = Screen(output, 0), claimed = Screen(output, 1), weekly = Screen(output, 2);
		Assert.Equal(3, Count(daily, "scrollTrans/TaskPrefab(Clone)\n"));
		Assert.Contains("taskDesc text=\"完成3场战斗\"", daily);
		Assert.Contains("progressText text=\"0/2\"", daily);
		Assert.Contains("TaskPrefab(Clone)/GetBtn button", daily);
		Assert.Contains("TaskPrefab(Clone)/FinishObj", claimed);
		Assert.DoesNotContain("TaskPrefab(Clone)/GetBtn button", claimed);
		Assert.Contains("m_taskcontrol/mDailyValue text=\"10\"", claimed);
		Assert.Equal(1100, a.Gold);
		Assert.Contains("taskDesc text=\"本周获胜10场\"", weekly);
		Assert.Contains("progressText text=\"0/10\"", weekly);
	}

	[Fact]
	public void M7_AchievementsListClaimAndJumpToTheScreenTheyName()
	{
		Task<string> run = Task.Run(() => Play.Run(NewRole("mach01", "成就甲")
			+ "call GameMain.EnterAchievement; until 1/1 30; wait 1; screen; call AchievementItem.AchievementBtnOnClick; until 1/3 10; wait 1; screen; "
			+ "call AchievementItem.ShowInfo; wait 1; screen; call AchievementItem.AchievementBtnOnClick; until UIPVPForm(Clone) 10; wait 1; screen"));
		Account a = WaitFor("mach01", x => true);
		server.Progress(a, 1, 1);
		string output = run.Result;
		Passed(output);
		string list = Screen(output, 0), claimed = Screen(output, 1), info = Screen(output, 2), jumped = Screen(output, 3);
		Assert.Equal(16, Count(list, "Content/ItemTemplate(Clone)/taskDesc text="));
		Assert.Contains("ItemTemplate(Clone)/GetText text=", list);
		Assert.Contains("playerNameForm/goldText text=\"1100\"", claimed);
		Assert.DoesNotContain("ItemTemplate(Clone)/GetText text=", claimed);
		Assert.Contains("m_achievementControl/InfoPanel\n", info);
		Assert.DoesNotContain("m_achievementControl/AchievementCanvas", jumped);
		Assert.Equal(1, a.Tasks[1].Reward);
	}

	[Fact]
	public void M8_MailListReadClaimAndDeleteClearTheRedDot()
	{
		Task<string> run = Task.Run(() => Play.Run(NewRole("mmail01", "邮件甲")
			+ "until GameMain/EmailTipScale 30; call BroadcastSys.打开邮件; wait 1; screen; call UIEmailForm.Rec_Email; until MailGift1 10; wait 1; screen; "
			+ "call UIEmailForm.RecAll; wait 1; screen; call UIEmailForm.Delect_Email; wait 1; call UIEmailForm.DelectAll; until UnEmailTitle 10; wait 1; screen; "
			+ "call UIEmailForm.CloseEmail; wait 1; screen"));
		Account a = WaitFor("mmail01", x => true);
		server.SendMail(a, "维护补偿", "感谢耐心等待", "系统", "[[4,20]]");
		server.SendMail(a, "公告", "没有附件", "系统", "");
		string output = run.Result;
		Passed(output);
		string list = Screen(output, 0), claimed = Screen(output, 1), all = Screen(output, 2), deleted = Screen(output, 3), closed = Screen(output, 4);
		Assert.Equal(3, Count(list, "scrollTrans/mEmailItem(Clone)/ItemTitle"));
		Assert.Contains("mEmail_Title text=\"欢迎来到游戏\"", list);
		Assert.Contains("mEmail_Addresser text=\"发件人:系统\"", list);
		Assert.Contains("mItem_Nums0 text=\"X200\"", list);
		Assert.Contains("playerNameForm/goldText text=\"1200\"", claimed);
		Assert.Contains("playerNameForm/diamondText text=\"120\"", all);
		Assert.DoesNotContain("mEmailItem(Clone)", deleted);
		Assert.DoesNotContain("GameMain/EmailTipScale", closed);
		Assert.Empty(a.Mails);
		Assert.Equal(1200, a.Gold);
		Assert.Equal(120, a.Diamond);
	}

	const string Social = "GameMain/GameMainCanvasObj/UISocialForm(Clone)/";
	const string FriendList = Social + "m_friendChatPanel/UIFriendForm(Clone)/m_friendScrollView/FriendItem(Clone)/";

	[Fact]
	public void M9_M10_FriendsByNameAndByIdWorldAndPrivateChat()
	{
		Task<string> b = Task.Run(() => Play.Run(NewRole("msoc02", "社交乙")
			+ "call GameMain.ShowSocialUI true; until 大家好 60; until " + Social + "m_friendRedPoint 60; click " + Social + "m_friendBtn; wait 1; click " + FriendList + "m_headBtn; "
			+ "until 你好乙 10; wait 1; screen; click " + FriendList + "m_addFriendBtn; until 添加好友成功 10; wait 1; screen"));
		WaitFor("msoc02", x => x.Name == "社交乙" && x.Session != null);
		Thread.Sleep(3000);
		string a = Play.Run(NewRole("msoc01", "社交甲")
			+ "call GameMain.ShowSocialUI true; type " + Social + "m_inputText 大家好; click " + Social + "m_sendBtn; wait 1; screen; "
			+ "call GameMain.ShowSearchFriend; type GameMain/GameMainCanvasObj/UISearchPlayerForm(Clone)/m_inputName 社交乙; call UISearchPlayerForm.Search; until 添加好友成功 10; "
			+ "click " + Social + "m_friendBtn; wait 1; click " + FriendList + "m_headBtn; type " + Social + "m_inputText 你好乙; click " + Social + "m_sendBtn; wait 1; screen; "
			+ "click " + FriendList + "m_iconBtn; wait 1; screen; wait 5");
		string output = b.Result;
		Passed(a);
		Passed(output);
		Assert.Contains(Social + "m_worldChatPanel/UIWorldForm(Clone)/m_chatScrollView/", Screen(a, 0));
		Assert.Contains("m_chatText text=\"大家好\"", Screen(a, 0));
		string friends = Screen(a, 1), temp = Screen(output, 0), added = Screen(output, 1);
		Assert.Contains(FriendList + "m_playerName text=\"社交乙\"", friends);
		Assert.Contains(FriendList + "m_onlinePanel/text text=\"在线\"", friends);
		Assert.Contains("UIFriendForm(Clone)/m_chatScrollView/", friends);
		Assert.Contains("m_chatText text=\"你好乙\"", friends);
		Assert.Contains(FriendList + "m_playerName text=\"社交甲\"", temp);
		Assert.Contains(FriendList + "m_addFriendBtn button", temp);
		Assert.Contains("m_chatText text=\"你好乙\"", temp);
		Assert.DoesNotContain(FriendList + "m_addFriendBtn", added);
		Assert.Contains(FriendList + "m_onlinePanel/text text=\"在线\"", added);
		Account x = server.Find("msoc01"), y = server.Find("msoc02");
		Assert.Contains(y.PlayerId, x.Friends);
		Assert.Contains(x.PlayerId, y.Friends);
		Assert.Equal(1, y.Chats.Single().Chat.Read);
		// the friend's player card, with the flag of its country (0, the first of t_flag) and no add button
		string card = Screen(a, 2);
		Assert.Matches(@"UIPlayerCheckForm\(Clone\)/m_flag sprite=\S*cn\b", card);
		Assert.Contains("UIPlayerCheckForm(Clone)/m_playerName text=\"社交乙\"", card);
		Assert.DoesNotContain("UIPlayerCheckForm(Clone)/m_addFriendBtn", card);
		Assert.DoesNotContain("[Exception]", a);
	}

	const string DeckOk = "click \"GameMain/GameMainCanvasObj/prefabDeckSelect(Clone)/ImageMask/ImageWindow/Button (1)\"; ";

	// a role made by a first run, logged in again by the second
	Account Role(string account, string name)
	{
		Assert.Contains("exit=0", Play.Run(NewRole(account, name) + "quit"));
		return server.Find(account);
	}

	static string Main(string account)
	{
		return "until textVersion 60; type Title/inputLoginAccount " + account + "; type Title/inputLoginPassword secret01; call Title.DoLogin; until GameMain/playerNameForm/playerName 60; wait 2; ";
	}

	[Fact]
	public void M11_FriendChallengeCancelledThenAcceptedEndsInABattleAndItsResult()
	{
		Account x = Role("mchal01", "挑战甲"), y = Role("mchal02", "挑战乙");
		x.Friends.Add(y.PlayerId);
		y.Friends.Add(x.PlayerId);
		long first = (long)typeof(GameServer).GetField("nextChallengeId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
		string chat = Social + "m_friendChatPanel/UIFriendForm(Clone)/m_chatScrollView/";
		Task<string> b = Task.Run(() => Play.Run(Main("mchal02") + "call GameMain.ShowSocialUI true; click " + Social + "m_friendBtn; wait 1; click " + FriendList + "m_headBtn; wait 3; "
			+ "click " + Social + "m_challengeBtn; wait 1; " + DeckOk + "until " + Social + "m_cancelChallengeBtn 10; wait 1; screen; click " + Social + "m_cancelChallengeBtn; wait 1; screen; "
			+ "until " + chat + (first + 1) + "/m_challengePanel 60; click " + chat + (first + 1) + "/m_acceptBtn; wait 1; " + DeckOk + "until " + chat + (first + 1) + "/m_acceptedPanel 10; wait 1; screen; "
			+ "until " + chat + (first + 1) + "/m_accepterVictory 90; wait 1; screen"));
		string a = Play.Run(Main("mchal01") + "call GameMain.ShowSocialUI true; click " + Social + "m_friendBtn; wait 1; click " + FriendList + "m_headBtn; "
			+ "until " + chat + first + "/m_acceptBtn 60; wait 1; screen; until 对方取消了挑战 20; wait 1; screen; "
			+ "click " + Social + "m_challengeBtn; wait 1; " + DeckOk + "until BattleScene(Clone) 60; wait 3; call BattleUI_Sys.发起投降; wait 5; screen");
		string output = b.Result;
		Passed(a);
		Passed(output);
		string own = Screen(output, 0), cancelled = Screen(output, 1), accepted = Screen(output, 2), result = Screen(output, 3);
		Assert.Contains(Social + "m_cancelChallengeBtn button", own);
		Assert.Contains(chat + first + "/m_requesterName text=\"挑战乙\"", own);
		Assert.Contains(chat + first + "/m_acceptBtn", Screen(a, 0));
		Assert.DoesNotContain(chat + first + "/", cancelled);
		Assert.Contains(Social + "m_challengeBtn button", cancelled);
		Assert.Contains(chat + (first + 1) + "/m_acceptedInfo text=\"挑战乙接受了挑战甲的挑战\"", accepted);
		Assert.Contains("接收消息 ： 105104", a);
		Assert.Contains(chat + (first + 1) + "/m_accepterVictory", result);
		Assert.DoesNotContain(chat + (first + 1) + "/m_requesterVictory", result);
	}

	[Fact]
	public void M12_M13_M15_RankListSignInHeadIconAndHonour()
	{
		Account a = Role("mprof01", "资料甲");
		a.Head = 2;
		string output = Play.Run(Main("mprof01") + "until Sprites/UI/Head/1101_r 10; call GameMain.EnterRankList; until RankInfo(Clone)/NameText 10; wait 1; screen; "
			+ "call GameMain.OpenUIBoonForm; wait 1; screen; call UISignInOfBoonForm.SendSignMsg; wait 3; screen; "
			+ "call UIPlayerNameForm.OnOpenHeadIonc; wait 1; call UIHeadItem.OnClick; wait 1; call UIHeadPreview.OnUseHead; until \"playerIcon sprite=Sprites/UI/Head/1001_r\" 10; "
			+ "call GameMain.ShowRongYu true; wait 2; screen");
		Passed(output);
		string rank = Screen(output, 0), boon = Screen(output, 1), signed = Screen(output, 2), profile = Screen(output, 3);
		Assert.Contains("Content/RankInfo(Clone)/NameText text=\"", rank);
		Assert.Contains("Content/RankInfo(Clone)/Icon sprite=Sprites/UI/Common/rank_first", rank);
		Assert.Equal(7, Count(boon, "GroupTran/UISignItemForm(Clone)/NumText"));
		Assert.Contains("GroupTran/UISignItemForm(Clone)/DayText text=\"第1天\"", boon);
		// the points rewards (t_integral) show their card
		Assert.Contains("_BoonFace3/mPage当前积分 text=\"积分达到100可领取\"", boon);
		Assert.Contains("_BoonFace3/OneCard0/UIBoxCardItem(Clone)/UICardCommonForm(Clone)/NameText text=\"帝国步兵\"", boon);
		Assert.Equal(1, a.SignTimes);
		Assert.Equal(1, a.SignDeal);
		Assert.Contains("playerNameForm/goldText text=\"1100\"", signed);
		Assert.Equal(1, a.Head);
		Assert.Contains("playerNameForm/playerIcon sprite=Sprites/UI/Head/1001_r", profile);
		Assert.Contains("接收消息 ： 102103", output);
		Assert.DoesNotContain("[Exception]", output);
	}

	[Fact]
	public void M16_AnnouncementShowsOnTheMarqueeAndPaysItsReward()
	{
		Task<string> run = Task.Run(() => Play.Run(NewRole("mnote01", "公告甲")
			+ "until 停服维护 60; wait 1; screen; call BroadcastSys.打开公告; wait 1; call NoticeItem.OnClick; wait 1; screen; call BroadcastSys.领取公告奖励; wait 2; screen"));
		WaitFor("mnote01", x => x.Name == "公告甲" && x.GsLink != null && x.Session != null);
		Thread.Sleep(4000);
		server.AddNotice("停服维护", "今晚十点停服维护");
		string output = run.Result;
		Passed(output);
		string marquee = Screen(output, 0), notice = Screen(output, 1), read = Screen(output, 2);
		Assert.Contains("BroadcastSys/broadObj", marquee);
		Assert.Contains("text=\"停服维护\"", marquee);
		Assert.Contains("BroadcastSys/公告Obj\n", notice);
		Assert.Contains("BroadcastSys/content/PrefabNoticeItem(Clone)/公告标题 text=\"停服维护\"", notice);
		Assert.Contains("BroadcastSys/公告详细\n", notice);
		Assert.Contains("text=\"今晚十点停服维护\"", notice);
		Assert.DoesNotContain("BroadcastSys/公告详细\n", read);
		Assert.Contains(server.Notices.Last().ID, server.Find("mnote01").NoticesRead);
	}

	[Fact]
	public void M17_GmCommandsAndTheTestPanelChangeTheAccount()
	{
		string output = Play.Run(NewRole("mgm01", "管理甲")
			+ "call UIGM.OnClick 1; type UIGM/mChatInput \"&addfenchen 300\"; call UIGM.SendMsg; click playerProperty/AddAllBtn; wait 2");
		Passed(output);
		Assert.Equal(2, Count(output, "发送消息ID：302201"));
		Account a = server.Find("mgm01");
		Assert.Equal(1000 + 9999, a.Gold);
		Assert.Equal(500 + 300, a.Dust);
		Assert.Equal(GameDatas.Cards_Dic.Count, a.Cards.Count(c => c.Value > 0));
	}
}
