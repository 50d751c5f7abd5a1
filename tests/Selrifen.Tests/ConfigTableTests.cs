using System.Collections.Generic;
using System.Linq;
using Selrifen.NetWorker;
using SimpleJSON;
using Xunit;

public class ConfigTableTests
{
	[Fact]
	public void ShippedTableRowsAreReadByTheirBeansAndFoundByKey()
	{
		T_flagContainer flags = new T_flagContainer();
		flags.ReadBuff(Singleton<DataFileLoader>.Instance.Load("/StreamingAssets/Datas/t_flag.bytes"));
		Assert.Equal(5, flags.GetList.Count);
		// ids from 0: the code keeps a country as the 0-based index of its flag (GameMain.cs:660-671) and looks it up by id
		Assert.Equal("cn", flags.GetBean(0).Pic);
		Assert.Equal("us", flags.GetBean(1).Pic);
		Assert.Null(flags.GetBean(99));
	}

	static T Load<T>(T container, string table) where T : class
	{
		container.GetType().GetMethod("ReadBuff").Invoke(container, new object[] { Singleton<DataFileLoader>.Instance.Load("/StreamingAssets/Datas/" + table + ".bytes") });
		return container;
	}

	// The tutorial's rows as UIGuideManagerForm walks them. The two scripted battles (groups 1 and 2) each end in an
	// exit-battle step on leaving the battle, whose continue (LoadNext) starts the next group; the UI phase (group 3) starts
	// on its direct trigger and ends in an exit-guide step at an id of 62 or more, past which GameMain loads no guide. The
	// stages place their units as [[id,x,y]] (BattleGuideController.cs:140), ours on x 0-2 and the enemy's on 3-5.
	[Fact]
	public void TutorialRowsWalkBothScriptedBattlesToTheEndOfTheGuide()
	{
		lock (typeof(GameDatas))
		{
			if (GameDatas.Cards_Dic.Count == 0)
			{
				GameDatas.初始化();
				GameDatas.读取配置();
			}
		}
		T_npcdialogContainer dialogs = Load(new T_npcdialogContainer(), "t_npcdialog");
		T_guideStageContainer stages = Load(new T_guideStageContainer(), "t_guideStage");
		List<GuideInfo> steps = Load(new T_guideContainer(), "t_guide").GetList.Select(b => new GuideInfo(b)).ToList();
		for (int i = 0; i < steps.Count; i++)
		{
			GuideInfo s = steps[i];
			Assert.Equal(s.groupId < 3 ? GuideUIType.Battle : GuideUIType.UI, s.guideType);
			Assert.Equal(i > 0 && steps[i - 1].groupId == s.groupId ? steps[i - 1].groupPartId + 1 : 1, s.groupPartId);
			for (int h = 0; h < s.handleType.Length; h++)
			{
				GuideHandleType type = (GuideHandleType)int.Parse(s.handleType[h]);
				if (type == GuideHandleType.NPCDialog || type == GuideHandleType.ExitBattle)
				{
					Assert.NotNull(dialogs.GetBean(int.Parse(s.paramArray[h][0])));
				}
			}
		}
		foreach (int group in new[] { 1, 2 })
		{
			GuideInfo last = steps.Last(s => s.groupId == group);
			Assert.Equal(GuideHandleType.ExitBattle, (GuideHandleType)int.Parse(last.handleType[0]));
			Assert.Equal((int)ConditionType.退出战斗, last.conditions[0]);
			Assert.Equal(group + 1, steps[steps.IndexOf(last) + 1].groupId);
		}
		Assert.Equal((int)UIGuide.直接触发, steps.First(s => s.groupId == 3).conditions[0]);
		Assert.Equal(GuideHandleType.ExitGuide, (GuideHandleType)int.Parse(steps.Last().handleType[0]));
		Assert.True(steps.Last().ID >= 62);
		foreach (string id in new[] { "10000_1", "10000_2" })
		{
			T_guideStageBean stage = stages.GetBean(id);
			foreach (var side in new[] { (JSON.Parse(stage.Initial_hand_our).AsArray, 0), (JSON.Parse(stage.Sequence_enemy).AsArray, 3) })
			{
				Assert.True(side.Item1.Count > 0);
				for (int i = 0; i < side.Item1.Count; i++)
				{
					Assert.NotNull(DBtools.GetCardMod(side.Item1[i][0].AsInt));
					Assert.InRange(side.Item1[i][1].AsInt, side.Item2, side.Item2 + 2);
					Assert.InRange(side.Item1[i][2].AsInt, 0, 2);
				}
			}
		}
	}
}
