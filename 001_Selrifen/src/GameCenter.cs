/*
 * Holds the networker and every feature system in static fields and controls their lifetime.
 * Initialize constructs the systems, brings up the managers and then initializes the systems.
 * Update and FixedUpdate step managers and systems each frame, and Uninitialize shuts the systems
 * down before the managers. ResetLogicSystem rebuilds only the feature systems and leaves the
 * managers running.
 */
using UnityEngine;
using Selrifen.NetWorker;



public static class GameCenter {
    #region -- Properties --

    /// <summary>
    /// The same object as Networker.Instance, assigned in NewCoreSystem.
    /// </summary>
    static public Networker networker { get; set; }

    #endregion

    #region -- Case System Declare --

    /// <summary>
    /// Filled by NewLogicSystem; Update calls every system without null checks, so Initialize must
    /// run before the first Update.
    /// </summary>
    public static ReconnectSystem reconnectSystem;
    public static HeartSystem heartSystem;

    public static LoginSystem loginSystem;
    public static GameMainSystem gameMainSystem;
    public static CardSystem cardSystem;
    public static EmailSystem  emailSystem;
    public static  HeadSystem headSystem;
    public static ShopSystem shopSystem;
    public static CardPackageSystem cardPackageSystem;
    public static IntegralSystem integralSystem;
    public static TaskSystem taskSystem;
    public static BattleSystem battleSystem;
    public static PVESystem pveSystem;
    public static CampaignSystem campaignSystem;
    public static BattleVideoSystem battleVideoSystem;
    public static PVPSystem pvpSystem;
    public static LampMessagelSystem lampMessagelSystem;
    public static SocialSystem socialSystem;
    public static TreasuryPVPSystem treasurePVPSystem;
    public static OceanStarSystem oceanStarSystem;
    public static MagicBoxPVPSystem magicBoxSystem;
    public static WeekPVPSystem weekPVPSystem;
    public static RankListSystem rankListSystem;
    public static BuffSystem buffSystem;
    public static GiftSystem giftSystem;
    public static SignSystem signSystem;
    #endregion
    /// <summary>
    /// Objects are constructed before anything is initialized, and managers come up before the
    /// logic systems. The frame rate is capped at 30 and the screen is kept awake.
    /// </summary>
    public static void Initialize() {
        Application.targetFrameRate = 30;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        NewCoreSystem();
        NewLogicSystem();
        ManagersInitialize();
        LogicInitialize();
    }

    public static void Uninitialize() {

        LogicUninitialize();
        ManagersUninitialize();
    }

    //Refresh system Logic.
    public static void ResetLogicSystem() {

        // Replaces every logic system with a fresh instance and rebuilds the SpineUnitRoot nodes;
        // EffectManager and TimerManager keep their state.
        LogicUninitialize();
        networker.Initialize();
        NewLogicSystem();
        LogicInitialize();
    }

    /// <summary>
    /// Uninitializes the networker, closes the second link and a subset of systems without recreating anything; login,
    /// email, head, social and the other unlisted systems keep running.
    /// </summary>
    public static void ResetSystem() {

        gameMainSystem.UnInitialization();
        heartSystem.Uninitialize();
        networker.Uninitialize();
        Network.Instance.断开连接();
        shopSystem.UnInitialization();
        cardSystem.UnInitialization();
        cardPackageSystem.UnInitialization();
        integralSystem.UnInitialization();
        taskSystem.UnInitialization();
        battleSystem.UnInitialization();
        pveSystem.UnInitialization();
        campaignSystem.UnInitialization();
        battleVideoSystem.UnInitialization();
        rankListSystem.UnInitialization();
        buffSystem.UnInitialization();
        giftSystem.UnInitialization();
        pvpSystem.UnInitialization();
    }
    static public bool IsSpineAnimation = false;

    public static void Update(float deltaTime) {
        Singleton<SpineModelMgr>.Instance.Update(deltaTime);
        Singleton<GameCaseManager>.Instance.Update(deltaTime);
       
		
		
		// These three calls must stay in this order: the update pass clears mDeadEffects and pools
		// dead effects, HandleCache queues expired pooled effects, and HandleDelete destroys them
		// in the same frame.
		Singleton<EffectManager>.Instance.Update(deltaTime);
        Singleton<EffectManager>.Instance.HandleCache(deltaTime);
        Singleton<EffectManager>.Instance.HandleDelete();
        
		
        
        reconnectSystem.Update();
        loginSystem.Update();
        gameMainSystem.Update();
        cardSystem.Update();
        emailSystem.Update();
        headSystem.Update();
        shopSystem.Update();
        cardPackageSystem.Update();
        integralSystem.Update();
        taskSystem.Update();
        battleSystem.Update();
        pveSystem.Update();
        campaignSystem.Update();
        battleVideoSystem.Update();
        
        // The systems from here on receive the frame's deltaTime.
        pvpSystem.Update(deltaTime);
        socialSystem.Update(deltaTime);
        treasurePVPSystem.Update(deltaTime);
        oceanStarSystem.Update(deltaTime);
        magicBoxSystem.Update(deltaTime);
        weekPVPSystem.Update(deltaTime);
        rankListSystem.Update(deltaTime);
        buffSystem.Update(deltaTime);
        giftSystem.Update(deltaTime);
        signSystem.Update(deltaTime);
        AudioPlayer.Update();
    }

    public static void LateUpdate(float deltaTime) {

    }

    /// <summary>
    /// The network and timer steps run on Unity's fixed timestep rather than the render frame.
    /// </summary>
    public static void FixedUpdate(float deltaTime) {

        networker.FixedUpdate(deltaTime);
        Singleton<TimerManager>.Instance.FixedUpdate(deltaTime);
    }

    #region -- private method --

    static void NewCoreSystem() {

        networker = Networker.Instance;
    }

    /// <summary>
    /// Initializes the singletons in order and logs each one; Networker.Instance.Initialize acts on
    /// the object the networker property holds.
    /// </summary>
    static void ManagersInitialize() {
        Singleton<ServerInfoList>.Initialize();
        Networker.Instance.Initialize();
        FLogger.Log("Networker.Initialize() ok!");
        
        Singleton<TimerManager>.Initialize();
        FLogger.Log("TimerManager.Initialize() ok!");

        Singleton<EffectManager>.Initialize();
        FLogger.Log("EffectManager.Create() ok!");

        Singleton<GameCaseManager>.Initialize();
        FLogger.Log("GameCaseManager.Initialize() ok!");

        Singleton<SpineModelMgr>.Initialize();
        FLogger.Log("SpineUnitManager.Initialize() ok!");

        Singleton<DaemonSystem>.Initialize();
        FLogger.Log("DaemonSystem.Initialize() ok!");
    }

    /// <summary>
    /// Tears the managers down in the order they were brought up; the EffectManager teardown
    /// destroys every live and pooled effect.
    /// </summary>
    static void ManagersUninitialize() {

        networker.Uninitialize();
        FLogger.Log("Networker.Uninitialize() ok!");
        
        Singleton<TimerManager>.Uninitialize();
        FLogger.Log("TimerManager.Uninitialize() ok!");

        Singleton<EffectManager>.Uninitialize();
        FLogger.Log("EffectManager.Uninitialize() ok!");

        Singleton<GameCaseManager>.Uninitialize();
        FLogger.Log("GameCaseManager.Uninitialize() ok!");


        Singleton<SpineModelMgr>.Uninitialize();
        FLogger.Log("SpineUnitManager.Uninitialize() ok!");

        Singleton<DaemonSystem>.Uninitialize();
        FLogger.Log("DaemonSystem.Uninitialize() ok!");
    }

    /// <summary>
    /// Only constructs the systems; LogicInitialize initializes them, and ResetLogicSystem calls
    /// this again to replace each instance.
    /// </summary>
    static void NewLogicSystem() {
        loginSystem = new LoginSystem();
        gameMainSystem = new GameMainSystem();
        cardSystem = new CardSystem();
        emailSystem = new EmailSystem();
        headSystem = new HeadSystem();
        heartSystem = new HeartSystem();
        reconnectSystem = new ReconnectSystem();
        shopSystem = new ShopSystem();
        cardPackageSystem = new CardPackageSystem();
        integralSystem = new IntegralSystem();
        taskSystem = new TaskSystem();
        battleSystem = new BattleSystem();
        pveSystem = new PVESystem();
        campaignSystem = new CampaignSystem();
        battleVideoSystem = new BattleVideoSystem();
        pvpSystem = new PVPSystem();
        lampMessagelSystem = new LampMessagelSystem();
        socialSystem = new SocialSystem();
        treasurePVPSystem = new TreasuryPVPSystem();
        oceanStarSystem = new OceanStarSystem();
        magicBoxSystem = new MagicBoxPVPSystem();
        weekPVPSystem = new WeekPVPSystem();
        rankListSystem = new RankListSystem();
        buffSystem = new BuffSystem();
        giftSystem = new GiftSystem();
        signSystem = new SignSystem();
    }

    /// <summary>
    /// SpineUnitRoot comes first so its scene nodes exist before any effect is placed. loginSystem,
    /// cardSystem and emailSystem get no initialization call here.
    /// </summary>
    static void LogicInitialize() {
        Singleton<SpineUnitRoot>.Initialize();
        FLogger.Log("UnitCacheRoot.Initialize() ok!");

        gameMainSystem.Initialization();
        FLogger.Log("gameMainSystem.Initialize() ok!");

        headSystem.Initialize();
        FLogger.Log("headSystem.Initialize() ok!");

        reconnectSystem.Initialize();
        FLogger.Log("reconnectSystem.Initialize() ok!");

        // heartSystem is driven through the networker's thread handler, not through
        // GameCenter.Update.
        networker.AddThreadHandleFunc(heartSystem.Update);
        FLogger.Log("Networker.AddThreadHandleFunc(heartSystem.Update) ok!");
        

        shopSystem.Initialization();
        FLogger.Log("shopSystem.Initialization() ok!");


        cardPackageSystem.Initialization();
        FLogger.Log("MainFunctionSystem.Initialization() ok!");

        integralSystem.Initialization();
        FLogger.Log("MainFunctionSystem.Initialization() ok!");

        taskSystem.Initialization();
        FLogger.Log("taskSystem.Initialization() ok!");

        battleSystem.Initialization();
        FLogger.Log("battleSystem.Initialization() ok!");

        pveSystem.Initialization();
        FLogger.Log("pveSystem.Initialization() ok!");

        campaignSystem.Initialization();
        FLogger.Log("campaignSystem.Initialization() ok!");

        battleVideoSystem.Initialization();
        FLogger.Log("battleVideoSystem.Initialization() ok!");

        pvpSystem.Initialization();
        FLogger.Log("pvpSystem.Initialization() ok!");

        socialSystem.Initialization();
        FLogger.Log("socialSystem.Initialization() ok!");

        treasurePVPSystem.Initialization();
        FLogger.Log("treasurePVPSystem.Initialization() ok!");

        oceanStarSystem.Initialization();
        FLogger.Log("oceanStarSystem.Initialization() ok!");

        magicBoxSystem.Initialization();
        FLogger.Log("magicBoxSystem.Initialization() ok!");

        weekPVPSystem.Initialization();
        FLogger.Log("weekPVPSystem.Initialization() ok!");
        
        rankListSystem.Initialization();
        FLogger.Log("rankListSystem.Initialization() ok!");

        buffSystem.Initialization();
        FLogger.Log("buffSystem.Initialization() ok!");

        giftSystem.Initialization();
        FLogger.Log("giftSystem.Initialization() ok!");

        signSystem.Initialization();
        FLogger.Log("signSystem.Initialization() ok!");
        
        lampMessagelSystem.Initialization();
        FLogger.Log("lampMessagelSystem.Initialization() ok!");
    }

    /// <summary>
    /// Destroys the pool root before shutting the systems down; this also uninitializes the
    /// networker.
    /// </summary>
    static void LogicUninitialize() {
        Singleton<SpineUnitRoot>.Uninitialize();

        gameMainSystem.UnInitialization();
        heartSystem.Uninitialize();
        networker.Uninitialize();
        cardSystem.UnInitialization();
        shopSystem.UnInitialization();
        cardPackageSystem.UnInitialization();
        integralSystem.UnInitialization();
        taskSystem.UnInitialization();
        battleSystem.UnInitialization();
        pveSystem.UnInitialization();
        campaignSystem.UnInitialization();
        battleVideoSystem.UnInitialization();
        rankListSystem.UnInitialization();
        buffSystem.UnInitialization();
        giftSystem.UnInitialization();
        signSystem.UnInitialization();
        lampMessagelSystem.UnInitialization();
        pvpSystem.UnInitialization();
    }
    #endregion


}
