using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LocalServer;
using Xunit;

// The battle jobs (B1-B3) driven through the player as a user would, against the in-process server, and the battle rules
// (the project's BattleState, run headless as the server referees it) that they rest on.
[Collection("Game")]
public class BattleJobTests : GameTest
{
	public BattleJobTests(ServerFixture fixture) : base(fixture)
	{
	}

	static string NewRole(string account, string name)
	{
		return "until textVersion 60; type Title/inputLoginAccount " + account + "; type Title/inputLoginPassword secret01; call Title.DoLogin; "
			+ "until CreatePlayer 30; type CreatePlayer/inputName " + name + "; call CreatePlayer.点击创建角色按钮; until GameMain/ 60; wait 2; ";
	}

	// main screen -> world map -> campaign 1 -> barrier 1_1 -> challenge
	const string Challenge = "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; call WarMap.ShowBattleDesc 1_1; wait 1; call WarMap.ChallengeBattle; ";

	[Fact]
	public void CampaignBattleIsPlayedAndSurrendered()
	{
		string data = Play.NewDataPath();
		// the new role's starter deck, of cost-1 units only, so that the first card in hand is a unit that round 1's mana pays for
		string output = Play.Run(NewRole("btcamp01", "战役甲") + Challenge
			+ "until changeBtn 30; call BattleUI_Sys.onChangeCard; until \"EndTurnButton button\" 30; "
			+ "drag BattleScene(Clone)/HandCardsZone/Card_inHand(Clone)/et BattleScene(Clone)/P1Arm/CELLS0; wait 1; screen; "
			+ "click BattleScene(Clone)/EndTurnButton; wait 8; screen; "
			+ "slide BattleScene(Clone)/SurButton 1; call BattleUI_Sys.hoverSurr false; until 失败画面 30; screen; "
			+ "call BattleUI_Sys.返回菜单; wait 1; screen", data);
		Assert.True(output.Contains("exit=0"), output.Substring(Math.Max(0, output.Length - 4000)));
		// the card dragged onto the front cell entered the board when the round was played out, and round 2 began
		string log = BattleLog(data);
		Assert.Matches(@"\(x2y0\) 进场", log);
		Assert.Contains("收到   开始回合阶段消息   处理前回合数1", log);
		Account a = server.Find("btcamp01");
		BarrierInfo barrier = a.Battles[1].Barriers.First(b => b.BarrierId == "1_1");
		Assert.Equal(1, barrier.ChallengeTimes);
		Assert.Equal(0, barrier.Success);
		Assert.Equal(60 - 2, a.Vitality);
		Assert.Null(a.Fight);
		Assert.Contains("BattleScene(Clone)/失败画面", Screen(output, 2));
		Assert.DoesNotContain("BattleScene(Clone)", Screen(output, 3));
		Assert.Contains("ScenePVE/warMap", Screen(output, 3));
	}

	[Fact]
	public void VitalityIsBoughtWithDiamondsOnTheWarMap()
	{
		string output = Play.Run(NewRole("btvital01", "活力甲") + "call GameMain.EnterPVE; call WorldMapProgress.onEnterMap; wait 1; "
			+ "click ScenePVE/warMap/goBuyEnergy; click ScenePVE/warMap/energyBuyBtn; until \"+ 20\" 20; screen");
		Assert.Contains("exit=0", output);
		Account a = server.Find("btvital01");
		Assert.Equal(60 + 20, a.Vitality);
		Assert.Equal(100 - 10, a.Diamond);
		Assert.Equal(1, a.BuyVitalityNum);
		Assert.Contains("ScenePVE/warMap/textPlayerMP text=\"80/60\"", Screen(output, 0));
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
