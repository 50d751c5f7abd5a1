// Stand-in for the Unity player's built scenes: scene name -> the project's MonoBehaviour types that the scene's root objects carry
// (one root per type, named after it). Worked out from the code: Main starts the updater, which loads "Launch" (UIUpdateForm);
// Loading loads "Title"; GameCaseManager's states load "Title", "CreatePlayer" and "GameMain". The rest are the scene objects
// that set a static instance in Awake (or call DontDestroyOnLoad) and that no code makes from a prefab or a serialized field.
// MessageBox and MessageTipControl are used from every scene after the boot scene.
using System.Collections.Generic;
using UnityEngine;

namespace UnityPlayer
{
    public static class SceneTable
    {
        public const string Boot = "Main";

        public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
        {
            { "Main", new[] { "Main" } },
            { "Launch", new[] { "Launcher", "Loading", "UmengManager", "StatisticsSystem", "MessageBox", "MessageTipControl" } },
            { "Title", new[] { "Title", "Selrifen.SelrifenSDK.SelrifenSDKCallBack", "MessageBox", "MessageTipControl" } },
            { "CreatePlayer", new[] { "CreatePlayer", "MessageBox", "MessageTipControl" } },
            { "GameMain", new[] { "GameMain", "ShopControl", "CardsShop", "CardsOtherShop", "PayShop", "CardDetailShow",
                "ReplayControl", "SceneTournament", "PveTournament", "BoxTour", "ScenePVE", "BroadcastSys", "UIGM", "playerProperty", "UINewPlayerBuffForm",
                "Selrifen.SelrifenSDK.SelrifenSDKCallBack", "MessageBox", "MessageTipControl" } },
        };

        // Lengths of serialized arrays that the missing prefabs would set, as the code's own indexing shows ("Type.field").
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            { "TaskControl.TaskTips", 2 },
            { "HAND_UI.CELLS", 9 },
            { "BattleUI_Sys.ArmAnimator", 2 },
            { "PveTournament.mapList", 2 },
            { "BattleUI_Sys.repmana", 2 },
            { "BattleUI_Sys.录像已准备提示", 2 },
            { "BattleUI_Sys.replayHandZone", 2 },
            { "weekTour.种族标记", 8 },
            { "GameMain.国旗资源表", 6 },
            { "ShopControl.ButtonDown", 4 },
            { "ShopControl.AreaLength", 4 },
            { "UICardRecommendForm.CardArrayTran", 3 },
            { "TaskControl.ButtonUp", 2 },
            { "TaskControl.ButtonDown", 2 },
            { "CardControl.displayCardList", 8 },
            { "ShowCardDetail.CardArrayTran", 3 },
            { "UIEmailForm.mItems", 4 },
            { "UIEmailForm.mItem_Icons", 4 },
            { "UIEmailForm.mItem_Nums", 4 },
            { "UIEmailItem.MailStates", 2 },
            { "UIEmailItem.MailGift", 2 },
            { "UIBoonForm._Toggles", 4 },
            { "UIBoonForm._ToggleIcons", 4 },
            { "UIBoonForm._Toggles_2", 2 },
            { "UIBoonForm._ToggleIcons_2", 2 },
            { "UIBoonForm._BoonFace", 4 },
            { "RankListControl.mButton_Up", 2 },
            { "RankListControl.mButton_Down", 2 },
            { "UIIntegrationForm.OneCard", 1 },
            { "UIIntegrationForm.TwoCard", 2 },
            { "UIIntegrationForm.ThreeCard", 3 },
            { "UIIntegrationForm.FourCard", 4 },
            { "TaskControl.mItems", 4 },
            { "TaskBoxItem.宝箱图片资源", 4 },
            { "TaskBoxDes.IconObj", 2 },
            { "TaskBoxDes.IconImage", 2 },
            { "TaskBoxDes.IconText", 2 },
            { "UIGuideManagerForm.AnimPicList", 2 },
            { "UISignSelectForm.Cards", 1 },
        };

        // Value-type and enum fields that the missing prefab sets on one element or object ("Type.fieldN.field" -> value).
        public static readonly Dictionary<string, string> Values = new Dictionary<string, string>
        {
            { "TaskControl.mItems0.mItemindex", "1" },
            { "TaskControl.mItems1.mItemindex", "2" },
            { "TaskControl.mItems2.mItemindex", "3" },
            { "TaskControl.mItems3.mItemindex", "4" },
            { "SceneTournament.金库活动.类型", "金库争夺" },
            { "PveTournament.battleDeck.当前类型", "界面显示" },
            { "PveTournament.mapList1.挑战需完成的关卡数", "1" },
        };

        // Serialized objects that the missing prefabs keep hidden until their screen is shown ("Type.field"; a child of each of
        // Children's objects: "Type.field/path/name/child").
        public static readonly string[] Hidden = { "GameMain.m_setPanel", "MessageTipControl.reconnectObj", "BattleUI_Sys.获胜画面", "BattleUI_Sys.失败画面", "BattleUI_Sys.确认回合结束窗口", "BattleUI_Sys.m_ChangeCardPanel", "BattleUI_Sys.EndTurnButton", "PackDetailShow.PackDetailTran", "PackDetailShow.mPayItem", "TaskControl.TaskCanvas",
            "AchievementControl.AchievementCanvas", "AchievementControl.ItemTemplate", "AchievementControl.InfoPanel",
            "ChallengeItem.m_requesterVictory", "ChallengeItem.m_accepterVictory", "BroadcastSys.broadObj", "BroadcastSys.公告Obj", "BroadcastSys.公告详细",
            "CardControl.tipDialogObj", "DeckDetail.DialogObj", "DeckDetail.ChangeNameObj", "DeckDetail.Explain",
            "GameMain.playerHeadIconForm", "GameMain.SocialTipScale", "GameMain.nationalFlagObj", "GameMain.goBonus", "GameMain.m_PVPResultForm", "GameMain.m_PVPChampionForm",
            "CreatePlayer.UICartoonEffect", "MessageTipControl.loadingObj", "MessageTipControl.loadingBattleObj", "Title.goRegister",
            "ShopControl.DescObj", "ShopControl.RefreshBoxObj", "ShopControl.OpenPackCanvasObj", "ShopControl.CameraObj",
            "SceneTournament.imageRule", "SceneTournament.canvasTournamentBonus", "SceneTournament.gobonus", "SceneTournament.goMatch",
            "PveTournament.RuleObj", "PveTournament.goBattleDesc", "PveTournament.TipObj", "PveTournament.goBonus", "PveTournament.失败后界面",
            "BoxTour.魔盒界面整体", "BoxTour.每场奖励界面", "BoxTour.总奖励界面", "BoxTour.失败提示", "BoxTour.匹配中信息窗口", "BoxTour.m_inputPowerPanel",
            "PvpControl.Info", "PvpControl.PvpResult", "PvpControl.lvUpWindow", "PvpControl.卡牌介绍窗口", "PvpControl.goBonus", "PvpControl.funLvUpBonus", "PvpControl.goBonusDouble",
            "weekTour.奖励窗口", "weekTour.匹配中信息窗口", "WarMap.goBuyWinPanel", "WarMap.energyPanel", "TaskBoxItem.Tipsbox", "DeckDetail.RaceRemoveObj",
            "BattleUI_Sys.设置界面", "BattleUI_Sys.RepZone", "GameMain.m_rongyuPanel", "PveTournament.PveTourCanvas", "BattleUI_Sys.m_ChangeCardPanel/cardPanel/card/selectImage" };

        // Serialized GameObjects that hold a prefab (only instantiated, never in the scene themselves) ("Type.field").
        public static readonly string[] Prefabs = { "GameMain.BattleScene", "GameMain.prefabDeckSelect", "DeckSelect.prefabBattleDeck" };

        // Serialized fields that the missing prefab leaves empty: a prefab cannot hold a scene object, a slot the code fills at run time ("Type.field").
        public static readonly string[] Unset = { "BattleItem.warMap", "BattleItem.goWarMap", "BattleCell.已部署单位HandCard", "BattleCell.OtherCard" };

        // Serialized components that sit in a panel in the missing prefab, which the code reaches as their parent or which shows
        // and hides them ("Type.field" -> the panel's name: a serialized object of that name when the script has one).
        public static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
        {
            { "BattleUI_Sys.m_enemyChangeCarding", "enemyChangeCardingPanel" },
            { "GameMain.LanguageDropDown", "LanguagePanel" },
            { "UIGuideManagerForm.NpcText", "NPCDialogObj" },
            { "TaskControl.mItems0", "TaskCanvas" },
            { "TaskControl.mItems1", "TaskCanvas" },
            { "TaskControl.mItems2", "TaskCanvas" },
            { "TaskControl.mItems3", "TaskCanvas" },
            { "PveTournament.battleDeck", "PveTourCanvas" },
            { "weekTour.粉尘奖励ICON", "奖励窗口/粉尘奖励" },
            { "weekTour.金币奖励ICON", "奖励窗口/金币奖励" },
            { "BattleUI_Sys.EnManaNum", "enManaPanel/enManaBg" },
            { "CardInShop.StateText", "SellOutMask" },
            { "ShopControl.RefreshConfirmBtn", "RefreshBoxObj" },
            { "SceneTournament.imageTournamentList", "canvas" },
            { "SceneTournament.金库活动", "canvas/imageTournamentList" },
        };

        // Serialized objects that hold only what the code puts in them (a list's content), so Find makes no missing child there ("Type.field").
        public static readonly string[] Containers = { "UIExpressionForm.m_scrollView", "UIBattleChatForm.m_expressionScrollView" };

        // Objects of a prefab loaded by Resources path that sit elsewhere than at their parent's place, where the code reads their
        // position ("Prefabs/path/child" -> place in screen pixels): the deck list on the right half of the card manager.
        public static readonly Dictionary<string, Vector3> Places = new Dictionary<string, Vector3>
        {
            { "Prefabs/UI/CardManager/UICardManagerForm/DeckDetail", new Vector3(960, 360, 0) },
        };

        // Serialized objects that the code finds by their scene path ("Type.field" -> the path under the owner, ending in the object's name).
        public static readonly Dictionary<string, string> Paths = new Dictionary<string, string>
        {
            { "ScenePVE.warMap", "Canvas/goWarMap" },
        };

        // Objects that the missing prefab holds under a serialized object, which the code reaches by index ("Type.field/path/name" -> how many).
        public static readonly Dictionary<string, int> Children = new Dictionary<string, int>
        {
            { "BattleUI_Sys.m_ChangeCardPanel/cardPanel/card", 4 },
            { "SceneTournament.imageTournamentList/远征星海活动", 1 },
        };

        // Serialized objects whose EventTrigger the missing prefab wires to methods of the script ("Type.field" -> "Event:Method,..."),
        // and buttons whose click hides an object of the script ("Type.field" -> "Click:field"; "Click:gameObject": the script's own).
        public static readonly Dictionary<string, string> Triggers = new Dictionary<string, string>
        {
            { "BattleUI_Sys.BurnZone", "PointerEnter:Enter燃烧卡牌区域,PointerExit:Exit燃烧卡牌区域,Drop:Dorp燃烧卡牌区域" },
            { "ShopControl.RefreshConfirmBtn", "Click:RefreshBoxObj" },
            { "UIPVPWorldForm.m_closeBtn", "Click:gameObject" },
        };

        // Scripts whose [HideInInspector] fields the missing prefab sets as well (Unity serializes them) ("Type"; "Type.field" for one).
        public static readonly string[] Serialized = { "ChatItemText", "ChatItemExpression", "ChallengeItem", "FriendItem", "BattleUI_Sys.SettlementWait" };

        // Serialized GameObjects that carry one of the project's scripts in the missing prefab ("Type.field" -> script),
        // and prefabs loaded by Resources path that carry one ("Prefabs/path" -> script; "Prefabs/path/child" for a child object).
        public static readonly Dictionary<string, string> Components = new Dictionary<string, string>
        {
            { "GameMain.m_setPanel", "GameSetting" },
            { "GameMain.m_rongyuPanel", "rongyu" },
            { "ShopControl.AreaLength0", "PackShop" },
            { "GameMain.BattleScene", "BattleUI_Sys" },
            { "BattleUI_Sys.Damprefab", "UnityEngine.UI.Text" },
            { "BattleUI_Sys.PcDamprefab", "UnityEngine.UI.Text" },
            { "BattleUI_Sys.PcHealprefab", "UnityEngine.UI.Text" },
            { "Prefabs/UI/CardManager/UICardManagerForm", "CardControl" },
            { "Prefabs/UI/CardManager/UICardManagerForm/DeckDetail", "DeckDetail" },
            { "Prefabs/UI/CardManager/UICardManagerForm/MoveCardInfo", "MoveCardInfo" },
            { "GameMain.prefabDeckSelect", "DeckSelect" },
            { "Prefabs/UI/UIPVPForm", "PvpControl" },
            { "Prefabs/UI/UiMailForm", "UIEmailForm" },
            { "Prefabs/UI/UIBoonForm", "UIBoonForm" },
            { "UIBoonForm._BoonFace0", "UIMonthCardOfBoonForm" },
            { "UIBoonForm._BoonFace1", "UISignInOfBoonForm" },
            { "UIBoonForm._BoonFace3", "UIIntegrationForm" },
            { "Prefabs/UI/Guide/UIGuideManagerForm", "UIGuideManagerForm" },
            { "SceneTournament.imageTournamentList/远征星海活动", "Tournament" },
        };
    }
}
