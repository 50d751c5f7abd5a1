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

	const string Anim = "ShopControl/OpenPackCanvasObj/cardain_all_2(Clone)/";
	const string Tile = "ShopControl/AreaLength0/tempTran/CardPackPrefab";

	// the login and two packs complete their daily tasks; each claimable row comes first when the list is drawn
	[Fact]
	public void M6_TasksMoveWithTheLoginAndPacksAndPayTheirRewardAndLiveness()
	{
		string output = Play.Run(NewRole("mtask01", "任务甲")
			+ "call GameMain.EnterShop; until \"免费次数: 1\" 30; click " + Tile + "0/BuyPackBtn; call PackDetailShow.GoldBuy; until " + Anim + "card_5 30; "
			+ "click " + Anim + "button_panel/goldBtn; until " + Anim + "card_5 30; click " + Anim + "button_panel/closeBtn; call ShopControl.BackOnClick; "
			+ "call GameMain.EnterTask; until 2/2 30; wait 1; screen; call TaskDetail.GetRewardOnClick; until FinishObj 10; "
			+ "call TaskControl.TaskButton 0; wait 1; call TaskDetail.GetRewardOnClick; wait 2; screen; "
			+ "until mItems0/宝箱特效 10; wait 1; call TaskBoxItem.DailyBoxButton 1; until 宝箱图片资源1 10; wait 1; screen; call TaskControl.TaskButton 1; wait 1; screen");
		Passed(output);
		Assert.DoesNotContain("[Exception]", Regex.Replace(output, WarMapThrow, ""));
		Account a = server.Find("mtask01");
		string daily = Screen(output, 0), claimed = Screen(output, 1), box = Screen(output, 2), weekly = Screen(output, 3);
		Assert.Equal(3, Count(daily, "scrollTrans/TaskPrefab(Clone)\n"));
		Assert.Contains("taskDesc text=\"登录游戏\"", daily);
		Assert.Contains("progressText text=\"1/1\"", daily);
		Assert.Contains("progressText text=\"2/2\"", daily);
		Assert.Contains("progressText text=\"0/3\"", daily);
		Assert.Equal(2, Count(daily, "TaskPrefab(Clone)/GetBtn button"));
		Assert.Equal(2, Count(claimed, "TaskPrefab(Clone)/FinishObj"));
		Assert.DoesNotContain("TaskPrefab(Clone)/GetBtn button", claimed);
		Assert.Contains("m_taskcontrol/mDailyValue text=\"20\"", claimed);
		// 登录游戏 pays 10 diamonds and 100 gold, 开启2个卡包 50 dust (the second pack cost 100 gold)
		Assert.Contains("playerNameForm/goldText text=\"1000\"", claimed);
		Assert.Contains("playerNameForm/diamondText text=\"110\"", claimed);
		Assert.Contains("playerNameForm/fenchenText text=\"" + a.Dust + "\"", claimed);
		Assert.Equal(1, a.Tasks[102].Reward);
		Assert.Equal(1, a.Tasks[103].Reward);
		Assert.Contains("m_taskcontrol/TaskCanvas/mItems1/mboxPng sprite=宝箱图片资源0", box);
		Assert.Contains("m_taskcontrol/TaskCanvas/mItems0/mboxPng sprite=宝箱图片资源1", box);
		Assert.Contains("发送消息ID：107203", output);
		Assert.Contains(1, a.LivenessTaken);
		Assert.Contains("playerNameForm/goldText text=\"" + a.Gold + "\"", box);
		Assert.Contains("taskDesc text=\"本周获胜10场\"", weekly);
		Assert.Contains("progressText text=\"0/10\"", weekly);
	}

	// the battle moves the battle tasks and its campaign's achievement (成就2); the starter deck's power moves 成就1, whose
	// tiers are claimed one by one before its row jumps to the screen it names
	[Fact]
	public void M7_ABattleMovesTasksAndAnAchievementAndTheDeckOneClaimedTierByTierThenItJumps()
	{
		string output = Play.Run(NewRole("mach01", "成就甲") + "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; " + WonBattle
			+ "call GameMain.EnterTask; until 完成3场战斗 10; wait 1; screen; call TaskControl.TaskButton 1; wait 1; screen; call TaskControl.HideTask; "
			+ "call GameMain.EnterAchievement; until 成就16 30; wait 1; screen; call AchievementItem.AchievementBtnOnClick; until 3/3 10; "
			+ "call AchievementItem.AchievementBtnOnClick; until 5/5 10; call AchievementItem.AchievementBtnOnClick; until \"FinishText text\" 10; wait 1; screen; "
			+ "call AchievementItem.ShowInfo; wait 1; screen; call AchievementItem.AchievementBtnOnClick; until UIPVPForm(Clone) 10; wait 1; screen");
		Passed(output);
		Assert.DoesNotContain("[Exception]", Regex.Replace(output, WarMapThrow, ""));
		Account a = server.Find("mach01");
		string daily = Screen(output, 0), weekly = Screen(output, 1), list = Screen(output, 2), claimed = Screen(output, 3), info = Screen(output, 4), jumped = Screen(output, 5);
		Assert.Matches(@"taskDesc text=""完成3场战斗""\n.*/progressText text=""1/3""", daily);
		Assert.Matches(@"taskDesc text=""本周获胜10场""\n.*/progressText text=""1/10""", weekly);
		Assert.Equal(16, Count(list, "Content/ItemTemplate(Clone)/taskDesc text="));
		Assert.Matches(@"ItemTemplate\(Clone\)/GetText text=""""\n.*/FinishText\n.*/progressText text=""1/1""\n.*/taskDesc text=""成就1""", list);
		Assert.Matches(@"ItemTemplate\(Clone\)/GetText text=""""\n.*/FinishText\n.*/progressText text=""1/1""\n.*/taskDesc text=""成就2""", list);
		Assert.Equal(1, a.Tasks[2].Rate);
		// 成就1's three tiers pay 100 gold, 50 dust, then 10 diamonds and 100 gold (the won barrier 50 gold)
		Assert.Equal(3, a.Tasks[1].Reward);
		Assert.Contains("playerNameForm/diamondText text=\"110\"", claimed);
		Assert.Equal(1000 + 50 + 100 + 100, a.Gold);
		Assert.Equal(500 + 50, a.Dust);
		Assert.Contains("m_achievementControl/InfoPanel\n", info);
		Assert.DoesNotContain("m_achievementControl/AchievementCanvas", jumped);
	}

	[Fact]
	public void M8_MailListReadClaimAndDeleteClearTheRedDot()
	{
		Task<string> run = Task.Run(() => Play.Run(NewRole("mmail01", "邮件甲")
			+ "until GameMain/EmailTipScale 30; call BroadcastSys.打开邮件; wait 1; screen; call UIEmailForm.Rec_Email; until MailGift1 10; wait 1; screen; "
			+ "call UIEmailForm.RecAll; wait 1; screen; call UIEmailForm.Delect_Email; wait 1; call UIEmailForm.DelectAll; until UnEmailTitle 10; wait 1; screen; "
			+ "call UIEmailForm.CloseEmail; wait 1; screen"));
		// two mails from the server's console ("mail LOGIN|TITLE|TEXT|ITEMS")
		Account a = WaitFor("mmail01", x => true);
		server.SendMail("mmail01", "维护补偿", "感谢耐心等待", "[[4,20]]");
		server.SendMail("mmail01", "公告", "没有附件", "");
		string output = run.Result;
		Passed(output);
		Assert.DoesNotContain("[Exception]", Regex.Replace(output, WarMapThrow, ""));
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
	const string Expressions = Social + "m_expressionUINode/UIExpressionForm(Clone)/m_scrollView/";

	[Fact]
	public void M9_M10_FriendsAddedByNameAndByIdAndDeletedWorldAndPrivateChat()
	{
		Task<string> b = Task.Run(() => Play.Run(NewRole("msoc02", "社交乙")
			+ "call GameMain.ShowSocialUI true; until 大家好 60; until " + Social + "m_friendRedPoint 60; click " + Social + "m_friendBtn; wait 1; click " + FriendList + "m_headBtn; "
			+ "until 你好乙 10; until /m_spriteAnimation 20; wait 1; screen; click " + FriendList + "m_addFriendBtn; until 添加好友成功 10; wait 1; screen"));
		WaitFor("msoc02", x => x.Name == "社交乙" && x.Session != null);
		Thread.Sleep(3000);
		string a = Play.Run(NewRole("msoc01", "社交甲")
			+ "call GameMain.ShowSocialUI true; type " + Social + "m_inputText 大家好; click " + Social + "m_sendBtn; wait 1; screen; "
			+ "call GameMain.ShowSearchFriend; type GameMain/GameMainCanvasObj/UISearchPlayerForm(Clone)/m_inputName 社交乙; call UISearchPlayerForm.Search; until 添加好友成功 10; "
			+ "click " + Social + "m_friendBtn; wait 1; click " + FriendList + "m_headBtn; type " + Social + "m_inputText 你好乙; click " + Social + "m_sendBtn; wait 1; screen; "
			+ "wait 2; click " + Social + "m_expressionBtn; wait 1; screen; click \"" + Expressions + "&02\"; wait 5; "
			+ "click " + FriendList + "m_iconBtn; wait 1; screen; "
			+ "click " + FriendList + "m_delFriendBtn; click MessageBoxPrefab(Clone)/okBtn; until 删除好友成功 10; wait 1; screen");
		string output = b.Result;
		Passed(a);
		Passed(output);
		Assert.DoesNotContain("[Exception]", a);
		Assert.DoesNotContain("[Exception]", output);
		Assert.Contains(Social + "m_worldChatPanel/UIWorldForm(Clone)/m_chatScrollView/", Screen(a, 0));
		Assert.Contains("m_chatText text=\"大家好\"", Screen(a, 0));
		string friends = Screen(a, 1), deleted = Screen(a, 4), temp = Screen(output, 0), added = Screen(output, 1);
		Assert.Contains(FriendList + "m_playerName text=\"社交乙\"", friends);
		Assert.Contains(FriendList + "m_delFriendBtn button", friends);
		Assert.DoesNotContain(FriendList, deleted);
		Assert.Contains(FriendList + "m_onlinePanel/text text=\"在线\"", friends);
		Assert.Contains("UIFriendForm(Clone)/m_chatScrollView/", friends);
		Assert.Contains("m_chatText text=\"你好乙\"", friends);
		Assert.Contains(FriendList + "m_playerName text=\"社交甲\"", temp);
		Assert.Contains(FriendList + "m_addFriendBtn button", temp);
		Assert.DoesNotContain(FriendList + "m_delFriendBtn", temp);
		Assert.Contains("m_chatText text=\"你好乙\"", temp);
		Assert.Equal(5, Regex.Matches(Screen(a, 2), Regex.Escape(Expressions) + @"&0\d button").Count);
		Assert.Contains("/m_spriteAnimation", temp);
		Assert.DoesNotContain(FriendList + "m_addFriendBtn", added);
		Assert.Contains(FriendList + "m_onlinePanel/text text=\"在线\"", added);
		Account x = server.Find("msoc01"), y = server.Find("msoc02");
		Assert.DoesNotContain(y.PlayerId, x.Friends);
		Assert.Contains(x.PlayerId, y.Friends);
		Assert.Equal(new[] { "你好乙", "&02" }, y.Chats.Select(c => c.Chat.Content));
		Assert.Equal(1, y.Chats[0].Chat.Read);
		// the friend's player card, with the flag of its country (0, the first of t_flag) and no add button
		string card = Screen(a, 3);
		Assert.Matches(@"UIPlayerCheckForm\(Clone\)/m_flag sprite=\S*cn\b", card);
		Assert.Contains("UIPlayerCheckForm(Clone)/m_playerName text=\"社交乙\"", card);
		Assert.DoesNotContain("UIPlayerCheckForm(Clone)/m_addFriendBtn", card);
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

	// both make friends by name; a challenge cancelled by its sender, one refused by its receiver, then one accepted and
	// played by both with the starter deck: each side's first card entering the board on both screens, then a surrender
	// and the result on both
	[Fact]
	public void M11_FriendChallengesCancelledRefusedThenPlayedByBothToTheirResult()
	{
		Account x = Role("mchal01", "挑战甲"), y = Role("mchal02", "挑战乙");
		long first = (long)typeof(GameServer).GetField("nextChallengeId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
		string chat = Social + "m_friendChatPanel/UIFriendForm(Clone)/m_chatScrollView/";
		string dataA = Play.NewDataPath(), dataB = Play.NewDataPath();
		Func<string, string> befriend = name => "call GameMain.ShowSearchFriend; type GameMain/GameMainCanvasObj/UISearchPlayerForm(Clone)/m_inputName " + name
			+ "; call UISearchPlayerForm.Search; until 添加好友成功 10; call GameMain.ShowSocialUI true; ";
		string select = "click " + Social + "m_friendBtn; wait 1; click " + FriendList + "m_headBtn; ";
		// a unit onto a front cell (CELLS0 x2y0 for the challenger, CELLS3 x3y1 for the receiver), then the turn ends
		Func<int, string> fight = cell => "until changeBtn 60; call BattleUI_Sys.onChangeCard; until \"EndTurnButton button\" 60; "
			+ "drag BattleScene(Clone)/HandCardsZone/Card_inHand(Clone)/et BattleScene(Clone)/P1Arm/CELLS" + cell + "; wait 1; click BattleScene(Clone)/EndTurnButton; wait 12; ";
		string back = "call BattleUI_Sys.返回菜单; wait 1; call GameMain.ShowSocialUI true; click " + Social + "m_friendBtn; wait 1; screen";
		// 挑战甲 has 挑战乙's chat open (which a challenge goes to) before it says so in the world chat
		Task<string> b = Task.Run(() => Play.Run(Main("mchal02") + befriend("挑战甲") + "until 准备好了 90; " + select
			+ "click " + Social + "m_challengeBtn; wait 1; " + DeckOk + "until " + Social + "m_cancelChallengeBtn 10; screen; "
			+ "wait 3; click " + Social + "m_cancelChallengeBtn; until 你取消了挑战 10; wait 1; screen; "
			+ "until " + chat + (first + 1) + "/m_cancelBtn 60; wait 1; screen; click " + chat + (first + 1) + "/m_cancelBtn; until 你拒绝了挑战 10; wait 1; screen; "
			+ "wait 25; click " + Social + "m_challengeBtn; wait 1; " + DeckOk + "until BattleScene(Clone) 90; " + fight(0)
			+ "slide BattleScene(Clone)/SurButton 1; call BattleUI_Sys.hoverSurr false; until 失败画面 30; wait 1; screen; " + back, dataB, 400));
		string a = Play.Run(Main("mchal01") + befriend("挑战乙") + select + "click " + Social + "m_worldBtn; type " + Social + "m_inputText 准备好了; click "
			+ Social + "m_sendBtn; click " + Social + "m_friendBtn; until " + chat + first + "/m_acceptBtn 90; screen; until 对方取消了挑战 30; wait 1; screen; "
			+ "click " + Social + "m_challengeBtn; wait 1; " + DeckOk + "until 对方拒绝了挑战 60; wait 1; screen; "
			+ "until " + chat + (first + 2) + "/m_acceptBtn 90; click " + chat + (first + 2) + "/m_acceptBtn; wait 1; " + DeckOk + "until BattleScene(Clone) 60; " + fight(3)
			+ "until 获胜画面 60; wait 1; screen; " + back, dataA, 400);
		string output = b.Result;
		Passed(a);
		Passed(output);
		Assert.DoesNotContain("[Exception]", a);
		Assert.DoesNotContain("[Exception]", output);
		string own = Screen(output, 0), cancelled = Screen(output, 1), offered = Screen(output, 2), refused = Screen(output, 3), lost = Screen(output, 4), resultB = Screen(output, 5);
		string received = Screen(a, 0), gone = Screen(a, 1), turnedDown = Screen(a, 2), won = Screen(a, 3), resultA = Screen(a, 4);
		Assert.Contains(y.PlayerId, x.Friends);
		Assert.Contains(x.PlayerId, y.Friends);
		Assert.Contains(Social + "m_cancelChallengeBtn button", own);
		Assert.Contains(chat + first + "/m_requesterName text=\"挑战乙\"", own);
		Assert.DoesNotContain(chat + first + "/m_cancelBtn", own);
		Assert.Contains(chat + first + "/m_acceptBtn button", received);
		Assert.Contains(chat + first + "/m_cancelBtn button", received);
		Assert.DoesNotContain(chat + first + "/", gone);
		Assert.DoesNotContain(chat + first + "/", cancelled);
		Assert.Contains(Social + "m_challengeBtn button", cancelled);
		Assert.Contains(chat + (first + 1) + "/m_cancelBtn button", offered);
		Assert.DoesNotContain(chat + (first + 1) + "/", refused);
		Assert.DoesNotContain(chat + (first + 1) + "/", turnedDown);
		Assert.Contains(Social + "m_challengeBtn button", turnedDown);
		Assert.Contains("BattleScene(Clone)/获胜画面", won);
		Assert.Contains("BattleScene(Clone)/失败画面", lost);
		foreach (string log in new[] { BattleLog(dataA), BattleLog(dataB) })
		{
			Assert.Contains("(x2y0) 进场", log);
			Assert.Contains("(x3y1) 进场", log);
		}
		foreach (string result in new[] { resultA, resultB })
		{
			Assert.Contains(chat + (first + 2) + "/m_accepterVictory", result);
			Assert.DoesNotContain(chat + (first + 2) + "/m_requesterVictory", result);
		}
	}

	[Fact]
	public void M12_M13_M15_RankListSignInHeadIconAndHonour()
	{
		Account a = Role("mprof01", "资料甲");
		a.Head = 2;
		string output = Play.Run(Main("mprof01") + "until \"playerIcon sprite=1101_r\" 10; call GameMain.EnterRankList; until RankInfo(Clone)/NameText 10; wait 1; screen; "
			+ "call GameMain.OpenUIBoonForm; wait 1; screen; call UISignInOfBoonForm.SendSignMsg; wait 3; screen; "
			+ "call UIPlayerNameForm.OnOpenHeadIonc; wait 1; call UIHeadItem.OnClick; wait 1; call UIHeadPreview.OnUseHead; until \"playerIcon sprite=1001_r\" 10; "
			+ "call GameMain.ShowRongYu true; wait 2; screen");
		Passed(output);
		string rank = Screen(output, 0), boon = Screen(output, 1), signed = Screen(output, 2), profile = Screen(output, 3);
		Assert.Contains("Content/RankInfo(Clone)/NameText text=\"", rank);
		Assert.Contains("Content/RankInfo(Clone)/Icon sprite=rank_first", rank);
		Assert.Equal(7, Count(boon, "GroupTran/UISignItemForm(Clone)/NumText"));
		Assert.Contains("GroupTran/UISignItemForm(Clone)/DayText text=\"第1天\"", boon);
		// the points rewards (t_integral) show their card
		Assert.Contains("_BoonFace3/mPage当前积分 text=\"积分达到100可领取\"", boon);
		Assert.Contains("_BoonFace3/OneCard0/UIBoxCardItem(Clone)/UICardCommonForm(Clone)/NameText text=\"帝国步兵\"", boon);
		Assert.Equal(1, a.SignTimes);
		Assert.Equal(1, a.SignDeal);
		Assert.Contains("playerNameForm/goldText text=\"1100\"", signed);
		Assert.Equal(1, a.Head);
		Assert.Contains("playerNameForm/playerIcon sprite=1001_r", profile);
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
