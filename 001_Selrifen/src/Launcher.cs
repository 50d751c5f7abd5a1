/*
 * Boots the game. Awake initializes Root, attaches GameCenterScript, keeps this object across
 * scene loads, restores music and UI volumes from PlayerPrefs, and starts the 加载配置 coroutine. That
 * coroutine loads the data tables, builds the sensitive-word tree, picks and loads the language
 * table, then reads game config and sets up the server list and several GameCenter systems. It
 * stops early at any step that returns 结果.失败. Update turns Escape or Space into a back action, and
 * QuitLogin tears the session down and returns to the login state.
 */
using RalsaRa;
using Selrifen.NetWorker;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Launcher : MonoBehaviour
{
	/// <summary>
	/// True while a quit dialog is showing, so repeated key presses open no second one. The cancel
	/// delegates reset it, and so does QuitLogin.
	/// </summary>
	private bool isShowClose;

	/// <summary>
	/// Set through SetBackAction; Update runs it when no form handles the close-form broadcast.
	/// </summary>
	private static UnityAction mAction = null;

	private static UnityAction rr;

	private void Awake()
	{
		Root.Initialize();
		Root.MainEntityRoot.AddComponent<GameCenterScript>();
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		if (PlayerPrefs.HasKey("mute"))
		{
			// A "mute" value of 1 means music is on at the saved "volume" (default 1); any other
			// value gives 0. For example, mute=1 with volume=0.4 gives 0.4. With no key saved, the
			// volume is full.
			AudioPlayer.SetVolume(AudioTypeCode.Music, (PlayerPrefs.GetInt("mute") != 1) ? 0f : PlayerPrefs.GetFloat("volume", 1f));
		}
		else
		{
			AudioPlayer.SetVolume(AudioTypeCode.Music, 1f);
		}
		if (PlayerPrefs.HasKey("sound"))
		{
			// Same rule for UI sound, using "sound" and "soundvalue".
			AudioPlayer.SetVolume(AudioTypeCode.UI, (PlayerPrefs.GetInt("sound") != 1) ? 0f : PlayerPrefs.GetFloat("soundvalue", 1f));
		}
		else
		{
			AudioPlayer.SetVolume(AudioTypeCode.UI, 1f);
		}
		base.StartCoroutine(加载配置());
	}

	private void OnDestroy()
	{
	}

	private IEnumerator 加载配置()
	{
        string path = "/StreamingAssets/Datas/";
		// The tables must load before BuildTreeOfBlockInGame, which reads
		// SrcFactory.t_sensitiveWordsContainer.
		Singleton<SrcFactory>.Instance.Load(path, ".bytes");
		WordFilter.BuildTreeOfBlockInGame();
		if (初始化多国语配置() == 结果.失败)
		{
			yield break;
		}

		// Waits one frame between language setup and GameDatas initialization.
		yield return 0;
		GameDatas.初始化();
		if (GameDatas.读取配置() == 结果.失败)
		{
			yield return 0;
			yield break;
		}

		// These system setups run only after 读取配置 succeeds.
		Singleton<ServerInfoList>.Instance.SetServerList();
		GameCenter.headSystem.InitHeadList();
		GameCenter.cardPackageSystem.Initialization();
		GameCenter.taskSystem.InitTaskInfoList();
	}

	private 结果 初始化多国语配置()
	{
		// A stored 0 (or no key) picks a language from the device once and saves it, so later
		// launches keep the stored choice. Chinese maps to 1, French to 3, German to 4, Russian to
		// 5, and every other language to 2.
		if (PlayerPrefs.GetInt("systemLanguage", 0) == 0)
		{
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
			{
				PlayerPrefs.SetInt("systemLanguage", 1);
			}
			else if (Application.systemLanguage == SystemLanguage.German)
			{
				PlayerPrefs.SetInt("systemLanguage", 4);
			}
			else if (Application.systemLanguage == SystemLanguage.French)
			{
				PlayerPrefs.SetInt("systemLanguage", 3);
			}
			else if (Application.systemLanguage == SystemLanguage.Russian)
			{
				PlayerPrefs.SetInt("systemLanguage", 5);
			}
			else
			{
				PlayerPrefs.SetInt("systemLanguage", 2);
			}
		}
		// The stored int is cast straight to LanguageEnum and also indexes
		// LanguageTool.LanguageName, so both must use the same numbering.
		ClientSetting.Language = (LanguageEnum)PlayerPrefs.GetInt("systemLanguage");
		Language language = GameDatas.读取多国语配置();
		if (null == language)
		{
			return 结果.失败;
		}
		LanguageTool.LoadingLanguage(language);
		return 结果.成功;
	}

	public void QuitLogin()
	{
		this.isShowClose = false;
		MessageTipControl.Instance.BeginLoading();
		ReqQuitPlayerMessage reqQuitPlayerMessage = new ReqQuitPlayerMessage();
		// The quit message is sent and the send queue flushed before handlers are unregistered and
		// the state switches to Login. Player data, systems and the KTPlayManager session are
		// cleared after that, then unused assets are unloaded and a collection is forced.
		Networker.Instance.SendMessage(reqQuitPlayerMessage, reqQuitPlayerMessage.GetId());
		Networker.Instance.ReflushSendQueue();
		Singleton<EventManager>.Instance.UnRegisterAll();
		Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.Login);
		FOTEventDispatch.BroardcastEvent(EventType.LoginOut, null);
		Player.PlayerData.ClearInof();
		GameCenter.ResetSystem();
		KTPlayManager.LogOut();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	private void Update()
	{
		// Back input is ignored in the Launch scene.
		if (SceneManager.GetActiveScene().name.Equals("Launch"))
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
		{
			if (!isShowClose)
			{
				UnityEngine.Debug.Log("launcher received back event!");
				// Back handling runs only when there is no guide form, or the guide is active and
				// free; otherwise it goes straight to the quit dialog. A true broadcast result
				// means some form closed, and that event type's registrations are then removed.
				// Failing that, the registered back action runs and any open MessageBox closes.
				if (UIGuideManagerForm.Instance == null || (UIGuideManagerForm.Instance.isGuide && UIGuideManagerForm.Instance.isFreedom))
				{
					bool flag = Singleton<EventManager>.Instance.Broadcast(UIEventDefine.CloseCurrentForm);
					if (flag)
					{
						Singleton<EventManager>.Instance.UnRegisterType(UIEventDefine.CloseCurrentForm);
						UnityEngine.Debug.Log("return hasReceiver!");
						return;
					}
					if (mAction != null)
					{
						mAction();
						if (MessageBox.close != null)
						{
							MessageBox.close();
						}
						UnityEngine.Debug.Log("return mAction!");
						return;
					}
				}
				isShowClose = true;
				// In the Title scene the dialog quits the application; in other scenes it returns
				// to login through QuitLogin. Cancelling clears isShowClose.
				if (SceneManager.GetActiveScene().name.Equals("Title"))
				{
					MessageBox.ShowMessage("退出游戏", "是否确认退出游戏", MessageBoxButtonChoice.OkAndCancel, delegate
					{
						Application.Quit();
					}, delegate
					{
						isShowClose = false;
					}, string.Empty, string.Empty);
				}
				else
				{
					MessageBox.ShowMessage("退出登录", "即将退出游戏返回登录页面", MessageBoxButtonChoice.OkAndCancel, QuitLogin, delegate
					{
						isShowClose = false;
					}, string.Empty, string.Empty);
				}
			}
		}
	}

	public static void SetBackAction(UnityAction action)
	{
		mAction = action;
	}

	/// <summary>
	/// Shows the same logout confirmation from a button. It passes no cancel callback and does not
	/// touch isShowClose.
	/// </summary>
	public void QuitLoginOnClick()
	{
		MessageBox.ShowMessage("退出登录", "即将退出游戏返回登录页面", MessageBoxButtonChoice.OkAndCancel, QuitLogin, null, string.Empty, string.Empty);
	}
}
