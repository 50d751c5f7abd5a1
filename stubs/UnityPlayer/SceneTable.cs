// Stand-in for the Unity player's built scenes: scene name -> the project's MonoBehaviour types that the scene's root objects carry
// (one root per type, named after it). Worked out from the code: Main starts the updater, which loads "Launch" (UIUpdateForm);
// Loading loads "Title"; GameCaseManager's states load "Title", "CreatePlayer" and "GameMain". The rest are the scene objects
// that set a static instance in Awake (or call DontDestroyOnLoad) and that no code makes from a prefab or a serialized field.
// MessageBox and MessageTipControl are used from every scene after the boot scene.
using System.Collections.Generic;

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
            { "GameMain", new[] { "GameMain", "ShopControl", "PackShop", "CardsShop", "CardsOtherShop", "PayShop", "CardDetailShow",
                "ReplayControl", "SceneTournament", "PveTournament", "BoxTour", "ScenePVE", "PvpControl", "BroadcastSys",
                "Selrifen.SelrifenSDK.SelrifenSDKCallBack", "MessageBox", "MessageTipControl" } },
        };

        // Lengths of serialized arrays that the missing prefabs would set, as the code's own indexing shows ("Type.field").
        public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            { "TaskControl.TaskTips", 2 },
        };

        // Serialized objects that the missing prefabs keep hidden until their screen is shown ("Type.field").
        public static readonly string[] Hidden = { "ScenePVE.warMap", "GameMain.m_setPanel", "MessageTipControl.reconnectObj" };

        // Serialized GameObjects that carry one of the project's scripts in the missing prefab ("Type.field" -> script).
        public static readonly Dictionary<string, string> Components = new Dictionary<string, string>
        {
            { "GameMain.m_setPanel", "GameSetting" },
        };
    }
}
