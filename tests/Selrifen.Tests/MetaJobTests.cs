using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using LocalServer;
using Xunit;

// The meta jobs (tasks, achievements, mail, friends, chat, challenges, rank list, sign-in, welfare, profile,
// announcements, GM and test panels), each driven through the player from the main screen, against the in-process server.
[Collection("Game")]
public class MetaJobTests : GameTest
{
	public MetaJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	// a role past the tutorial, logged in again
	static string NewRole(string account, string name)
	{
		MakeRole(account, name);
		return Main(account);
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
	public void TasksMoveWithTheLoginAndPacksAndPayTheirRewardAndLiveness()
	{
		string output = Play.Run(NewRole("mtask01", "任务甲")
			+ "call GameMain.EnterShop; until \"免费次数: 1\" 30; click " + Tile + "0/BuyPackBtn; call PackDetailShow.GoldBuy; until " + Anim + "card_5 30; "
			+ "click " + Anim + "button_panel/goldBtn; until " + Anim + "card_5 30; click " + Anim + "button_panel/closeBtn; call ShopControl.BackOnClick; "
			+ "call GameMain.EnterTask; until 2/2 30; wait 1; screen; call TaskDetail.GetRewardOnClick; until FinishObj 10; "
			+ "call TaskControl.TaskButton 0; wait 1; call TaskDetail.GetRewardOnClick; wait 2; screen; "
			+ "until mItems0/宝箱特效 10; wait 1; call TaskBoxItem.DailyBoxButton 1; until 宝箱图片资源1 10; wait 1; screen; call TaskControl.TaskButton 1; wait 1; screen");
		Passed(output);
		Assert.DoesNotContain("[Exception]", output);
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
		// the day's sign pays 100 gold, 登录游戏 10 diamonds and 100 gold, 开启2个卡包 50 dust (the second pack cost 100 gold)
		Assert.Contains("playerNameForm/goldText text=\"1100\"", claimed);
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
	public void ABattleMovesTasksAndAnAchievementAndTheDeckOneClaimedTierByTierThenItJumps()
	{
		string output = Play.Run(NewRole("mach01", "成就甲") + "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; " + WonBattle
			+ "call GameMain.EnterTask; until 完成3场战斗 10; wait 1; screen; call TaskControl.TaskButton 1; wait 1; screen; call TaskControl.HideTask; "
			+ "call GameMain.EnterAchievement; until 成就16 30; wait 1; screen; call AchievementItem.AchievementBtnOnClick; until 3/3 10; "
			+ "call AchievementItem.AchievementBtnOnClick; until 5/5 10; call AchievementItem.AchievementBtnOnClick; until \"FinishText text\" 10; wait 1; screen; "
			+ "call AchievementItem.ShowInfo; wait 1; screen; call AchievementItem.AchievementBtnOnClick; until UIPVPForm(Clone) 10; wait 1; screen");
		Passed(output);
		Assert.DoesNotContain("[Exception]", output);
		Account a = server.Find("mach01");
		string daily = Screen(output, 0), weekly = Screen(output, 1), list = Screen(output, 2), claimed = Screen(output, 3), info = Screen(output, 4), jumped = Screen(output, 5);
		Assert.Matches(@"taskDesc text=""完成3场战斗""\n.*/progressText text=""1/3""", daily);
		Assert.Matches(@"taskDesc text=""本周获胜10场""\n.*/progressText text=""1/10""", weekly);
		Assert.Equal(16, Count(list, "Content/ItemTemplate(Clone)/taskDesc text="));
		Assert.Matches(@"ItemTemplate\(Clone\)/GetText text=""""\n.*/FinishText\n.*/progressText text=""1/1""\n.*/taskDesc text=""成就1""", list);
		Assert.Matches(@"ItemTemplate\(Clone\)/GetText text=""""\n.*/FinishText\n.*/progressText text=""1/1""\n.*/taskDesc text=""成就2""", list);
		Assert.Equal(1, a.Tasks[2].Rate);
		// 成就1's three tiers pay 100 gold, 50 dust, then 10 diamonds and 100 gold (the won barrier 50 gold, the day's sign 100)
		Assert.Equal(3, a.Tasks[1].Reward);
		Assert.Contains("playerNameForm/diamondText text=\"110\"", claimed);
		Assert.Equal(1000 + 100 + 50 + 100 + 100, a.Gold);
		Assert.Equal(500 + 50, a.Dust);
		Assert.Contains("m_achievementControl/InfoPanel\n", info);
		Assert.DoesNotContain("m_achievementControl/AchievementCanvas", jumped);
	}

	const string Mail = "GameMain/GameMainCanvasObj/UiMailForm(Clone)/scrollTrans/mEmailItem(Clone)";

	[Fact]
	public void MailListReadClaimAndDeleteClearTheRedDot()
	{
		Task<string> run = Task.Run(() => Play.Run(NewRole("mmail01", "邮件甲")
			+ "until GameMain/EmailTipScale 30; call BroadcastSys.打开邮件; wait 1; screen; click " + Mail + "#2/MailBtn; wait 1; screen; "
			+ "call UIEmailForm.Rec_Email; until MailGift1 10; wait 1; screen; "
			+ "call UIEmailForm.RecAll; until 1300 10; wait 1; screen; call UIEmailForm.Delect_Email; wait 1; call UIEmailForm.DelectAll; until UnEmailTitle 10; wait 1; screen; "
			+ "call UIEmailForm.CloseEmail; wait 1; screen"));
		// two mails from the server's console ("mail LOGIN|TITLE|TEXT|ITEMS")
		Account a = WaitFor("mmail01", x => true);
		server.SendMail("mmail01", "维护补偿", "感谢耐心等待", "[[4,20]]");
		server.SendMail("mmail01", "公告", "没有附件", "");
		string output = run.Result;
		Passed(output);
		Assert.DoesNotContain("[Exception]", output);
		string list = Screen(output, 0), second = Screen(output, 1), claimed = Screen(output, 2), all = Screen(output, 3), deleted = Screen(output, 4), closed = Screen(output, 5);
		Assert.Equal(3, Count(list, "scrollTrans/mEmailItem(Clone)/ItemTitle"));
		Assert.Contains("mEmail_Title text=\"欢迎来到游戏\"", list);
		Assert.Contains("mEmail_Addresser text=\"发件人:系统\"", list);
		Assert.Contains("mItem_Nums0 text=\"X200\"", list);
		// the welcome mail's card (a rare one) shows the card icon
		Assert.Contains("mItem_Icons1 sprite=lk\n", list);
		// the second mail, clicked, is shown and paid (20 diamonds), and stays shown after its claim
		foreach (string shown in new[] { second, claimed })
		{
			Assert.Contains("mEmail_Title text=\"维护补偿\"", shown);
			Assert.Contains("mItem_Nums0 text=\"X20\"", shown);
		}
		Assert.Contains("playerNameForm/diamondText text=\"120\"", claimed);
		Assert.Contains("playerNameForm/goldText text=\"1100\"", claimed);
		Assert.Contains("playerNameForm/goldText text=\"1300\"", all);
		Assert.DoesNotContain("mEmailItem(Clone)", deleted);
		Assert.DoesNotContain("GameMain/EmailTipScale", closed);
		Assert.Empty(a.Mails);
		Assert.Equal(1300, a.Gold);
		Assert.Equal(120, a.Diamond);
		Assert.Equal(1, a.Cards[1302]);
	}

	const string Social = "GameMain/GameMainCanvasObj/UISocialForm(Clone)/";
	const string FriendList = Social + "m_friendChatPanel/UIFriendForm(Clone)/m_friendScrollView/FriendItem(Clone)/";
	const string Expressions = Social + "m_expressionUINode/UIExpressionForm(Clone)/m_scrollView/";

	[Fact]
	public void FriendsAddedByNameAndByIdAndDeletedWorldAndPrivateChat()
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
		MakeRole(account, name);
		return server.Find(account);
	}

	// both make friends by name; a challenge cancelled by its sender, one refused by its receiver, then one accepted and
	// played by both with the starter deck: each side's first card entering the board on both screens, then a surrender
	// and the result on both
	[Fact]
	public void FriendChallengesCancelledRefusedThenPlayedByBothToTheirResult()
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
			+ "until battle_win 60; wait 1; screen; " + back, dataA, 400);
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
		Assert.Contains("BattleScene(Clone)/获胜画面/Image/battle_win", won);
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

	const string Rank = "GameMain/m_rankListControl/Canvas/Bg/RankDetail/Mask/Viewport/Content/RankInfo(Clone)/";

	// two ranked players with their grades and flags (the first chose the second flag, then the second head); the day's
	// sign pops up on each new day (crossday; the first is signed when the role is made), day 6 paying a card of the rare
	// rarity, day 7 the card picked in the welfare panel; the header's level and the honour panel with the server's counts
	[Fact]
	public void RankListSignInToDaySevenHeadFlagLevelAndHonour()
	{
		Role("mprof02", "资料乙");
		string close = "call UISignControlForm.OnClose; click MessageAwardPrefab(Clone)/OkBtn1; wait 2; ";
		string pop = "until SignCanvas(Clone) 60; wait 3; ";
		// the role's first day is signed in the run that makes it; the pop-ups come with the next days
		string login = NewRole("mprof01", "资料甲");
		Task<string> run = Task.Run(() => Play.Run(login + "screen; "
			+ "call UIPlayerNameForm.OnOpenNationalFlag; wait 1; click GameMain/国旗区域/国旗item(Clone)#2/bu; call GameMain.确定切换国家; "
			+ "call GameMain.EnterRankList; until RankInfo(Clone)/NameText 10; wait 1; screen; call GameMain.ShowRongYu true; until 娱乐胜场 10; wait 1; screen; "
			+ "call UIPlayerNameForm.OnOpenHeadIonc; wait 1; call UIHeadItem#2.OnClick; wait 1; call UIHeadPreview.OnUseHead; until \"playerIcon sprite=1101_r\" 10; "
			+ pop + "screen; " + close + pop + "screen; " + close + pop + close + pop + "screen; " + close + pop + "screen; " + close
			+ "wait 10; call GameMain.OpenUIBoonForm; wait 1; call UISignInOfBoonForm.SendSignMsg; wait 1; screen; "
			+ "call UISignSelectForm.SelectCard 0; call UISignSelectForm.OkOnClick; until MessageAwardPrefab(Clone)/CardTran 10; wait 1; screen", null, 400));
		Account a = WaitFor("mprof01", x => x.Head == 2);
		// a new day once the player has closed the last pop-up
		for (int day = 2; day <= 7; day++)
		{
			Thread.Sleep(10000);
			server.CrossDay();
		}
		string output = run.Result;
		Passed(output);
		Assert.DoesNotContain("[Exception]", output);
		string main = Screen(output, 0), rank = Screen(output, 1), honour = Screen(output, 2), two = Screen(output, 3), six = Screen(output, 6);
		Assert.Equal(7, Count(two, "UISignItemForm(Clone)/DayText text=\"第"));
		Assert.Equal(2, Count(two, "UISignItemForm(Clone)/SignedObj"));
		Assert.Contains("MessageAwardPrefab(Clone)/message1 text=\"恭喜你获得签到奖励\"", two);
		Assert.Contains("MessageAwardPrefab(Clone)/AwardNumText1 text=\"X50\"", two);
		Assert.Contains("playerNameForm/goldText text=\"1100\"", main);
		Assert.Contains("playerNameForm/plyaerLv text=\"LV " + a.Level + "\"", main);
		foreach (string row in new[] { "资料甲\"\n.*/段位 text=\"1\"\n(?:.*\n){0,12}?.*RankInfo\\(Clone\\)/Flag sprite=us_1", "资料乙\"\n.*/段位 text=\"1\"\n(?:.*\n){0,12}?.*RankInfo\\(Clone\\)/Flag sprite=cn_1" })
		{
			Assert.Matches(Regex.Escape(Rank) + "NameText text=\"" + row, rank);
		}
		Assert.Equal(1, a.Country);
		Assert.Contains("GameMain/m_rongyuPanel/娱乐胜场 text=\"" + a.YuleWinTimes + "场\"", honour);
		Assert.Contains("GameMain/m_rongyuPanel/名称 text=\"资料甲\"", honour);
		// each day's pop-up shows its own reward: day 3 150 gold, day 5 100 dust
		Assert.Contains("MessageAwardPrefab(Clone)/Icon1 sprite=gold_biggest\nMessageAwardPrefab(Clone)/AwardNumText1 text=\"X150\"", Screen(output, 4));
		Assert.Contains("MessageAwardPrefab(Clone)/Icon1 sprite=dust_big\nMessageAwardPrefab(Clone)/AwardNumText1 text=\"X100\"", Screen(output, 5));
		// the sixth (随机稀有卡牌) a rare card the server drew, shown by the pop-up
		int rare = int.Parse(Regex.Match(six, @"MessageAwardPrefab\(Clone\)/CardTran/UICardCommonForm\(Clone\)/Icon sprite=(\d+)\n").Groups[1].Value);
		Assert.Equal(卡牌稀有度.稀有, DBtools.GetCardMod(rare).稀有度);
		Assert.True(a.Cards.ContainsKey(rare));
		// day 7: the picker shows the day's card (1002), whose pick is signed and shown
		Assert.Contains("UIBoonForm(Clone)/_BoonFace1/selectForm/Cards0/Icon sprite=1002\n", Screen(output, 7));
		Assert.Contains("MessageAwardPrefab(Clone)/CardTran/UICardCommonForm(Clone)/Icon sprite=1002\n", Screen(output, 8));
		Assert.Equal(7, a.SignTimes);
		Assert.Equal(6, Count(output, "获得奖励 【类型】"));
	}

	// two announcements: both in the list, and both run on the marquee, one after the other (15 s each)
	[Fact]
	public void TwoAnnouncementsRunOnTheMarqueeAndOnePaysItsReward()
	{
		string login = NewRole("mnote01", "公告甲");
		Task<string> run = Task.Run(() => Play.Run(login
			+ "until 停服维护 60; wait 1; screen; wait 16; screen; call BroadcastSys.打开公告; wait 1; call NoticeItem.OnClick; wait 1; screen; "
			+ "call BroadcastSys.领取公告奖励; wait 2; screen"));
		WaitFor("mnote01", x => x.Name == "公告甲" && x.GsLink != null && x.Session != null);
		Thread.Sleep(4000);
		server.AddNotice("停服维护", "今晚十点停服维护");
		server.AddNotice("版本更新", "新版本上线");
		string output = run.Result;
		Passed(output);
		Assert.DoesNotContain("[Exception]", output);
		string marquee = Screen(output, 0), second = Screen(output, 1), notice = Screen(output, 2), read = Screen(output, 3);
		Assert.Contains("BroadcastSys/broadObj", marquee);
		Assert.Contains("BroadcastSys/走马灯内容 text=\"停服维护\"", marquee);
		Assert.Contains("BroadcastSys/broadObj", second);
		Assert.Contains("BroadcastSys/走马灯内容 text=\"版本更新\"", second);
		Assert.Contains("BroadcastSys/公告Obj\n", notice);
		Assert.Contains("BroadcastSys/content/PrefabNoticeItem(Clone)/公告标题 text=\"停服维护\"", notice);
		Assert.Contains("BroadcastSys/content/PrefabNoticeItem(Clone)/公告标题 text=\"版本更新\"", notice);
		Assert.Contains("BroadcastSys/公告详细\n", notice);
		Assert.DoesNotContain("BroadcastSys/公告详细\n", read);
		Assert.Single(server.Find("mnote01").NoticesRead);
	}

	const string Boon = "GameMain/GameMainCanvasObj/UIBoonForm(Clone)/";

	// the GM panel's results reach the header at once (gold, dust, the points that open a points reward, claimed); the
	// month card's gift is refused until the GM panel gives a month card; the newbie banner; the test panel's pack unlock
	// (a locked pack bought), typed money and all cards; the GM panel's all cards reach the collection, each as many times
	// as a deck may hold it
	[Fact]
	public void GmResultsPointsRewardMonthCardNewbieBannerAndTestPanel()
	{
		string output = Play.Run(NewRole("mgm01", "管理甲") + "call UIGM.OnClick 1; until 11099 10; type UIGM/mChatInput \"&addfenchen 300\"; call UIGM.SendMsg; until 800 10; screen; "
			+ "call UIGM.OnClick 18; wait 2; call GameMain.OpenUIBoonForm; until 积分达到100可领取 10; wait 1; screen; call UIIntegrationForm.领取积分; until 已领取 10; wait 1; screen; "
			+ "call UIMonthCardOfBoonForm.GetMonthCard; wait 2; call UIGM.OnClick 23; wait 1; call UIMonthCardOfBoonForm.GetMonthCard; until 11199 10; "
			+ "click GameMain/BuffBtn; wait 1; screen; "
			+ "call GameMain.EnterShop; wait 2; screen; click playerProperty/UnlockBtn; call ShopControl.BackOnClick; call GameMain.EnterShop; wait 2; screen; "
			+ "click " + Tile + "2/BuyPackBtn; call PackDetailShow.GoldBuy; until " + Anim + "card_5 30; click " + Anim + "button_panel/closeBtn; call ShopControl.BackOnClick; "
			+ "type playerProperty/TempAddCoinInput 50; type playerProperty/TempAddDiamondInput 5; type playerProperty/TempAddCrystalInput 7; call playerProperty.AddMoney; wait 2; screen; "
			+ "click playerProperty/AddAllBtn; wait 2");
		Passed(output);
		Assert.DoesNotContain("[Exception]", output);
		Account a = server.Find("mgm01");
		string gm = Screen(output, 0), points = Screen(output, 1), claimed = Screen(output, 2), banner = Screen(output, 3), locked = Screen(output, 4), open = Screen(output, 5), money = Screen(output, 6);
		Assert.Contains("playerNameForm/goldText text=\"11099\"", gm);
		Assert.Contains("playerNameForm/fenchenText text=\"800\"", gm);
		Assert.Contains(Boon + "_BoonFace3/mPlayer当前积分 text=\"拥有积分：5000\"", points);
		Assert.Contains(Boon + "_BoonFace3/领取按钮 button\n", points);
		Assert.Contains(Boon + "_BoonFace3/已领取", claimed);
		Assert.DoesNotContain(Boon + "_BoonFace3/领取按钮", claimed);
		Assert.Equal(0, a.PointRewards[1]);
		// the month card's gift: refused (2) without a month card, then 100 gold and 10 vitality
		Assert.Equal(1, a.GiftDraws[1]);
		Assert.True(a.MonthCard > GameServer.Now);
		Assert.Contains("UINewPlayerBuffForm/新手公告Title text=\"新手世界\"", banner);
		Assert.Contains("UINewPlayerBuffForm/新手公告文本 text=\"新手加成剩余29天23小时\"", banner);
		Assert.Contains(Tile + "2/RemainCountText text=\"累计抽包3次解锁\"", locked);
		Assert.DoesNotContain(Tile + "2/RemainCountText text=\"累计抽包3次解锁\"", open);
		Assert.Equal(1, a.Packs[3].TotalTimes);
		Assert.Contains("playerNameForm/goldText text=\"" + a.Gold + "\"", money);
		Assert.Contains("playerNameForm/diamondText text=\"" + a.Diamond + "\"", money);
		Assert.Contains("playerNameForm/fenchenText text=\"" + a.Dust + "\"", money);
		Assert.Equal(GameDatas.Cards_Dic.Count, a.Cards.Count(c => c.Value > 0));
		string cards = Screen(Play.Run(NewRole("mgm02", "管理乙") + "call UIGM.OnClick 6; wait 2; call GameMain.EnterDeckManager; wait 0.5; screen"), 0);
		Assert.Contains("displayCardList0/CountText text=\"x3\"", cards);
		Assert.DoesNotContain("CountText text=\"x1\"", cards);
	}
}
