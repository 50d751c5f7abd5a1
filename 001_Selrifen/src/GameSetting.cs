/*
 * Keeps music and UI sound settings in PlayerPrefs, applies them through AudioPlayer, and handles
 * logout and the help link. OnEnable copies stored values into the toggles and sliders. Each
 * change handler sets the effective volume, which is the slider value while its toggle is on and 0
 * otherwise, and then saves.
 */
using UnityEngine;
using System;
using RalsaRa;
using Selrifen.NetWorker;

using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameSetting : MonoBehaviour {

    public Button SettingBtn;

    public Toggle BgmToggle;
    public Slider BgmSlider;
    public Toggle soundToggle;
    public Slider soundSlider;

    bool isShowClose;
    void OnEnable()
    {
        // The volume slider is read from storage only when the toggle key exists. With no saved
        // "mute" key, both fall back to 1.0 and on.
        if(PlayerPrefs.HasKey("mute"))
        {
            BgmSlider.value = PlayerPrefs.GetFloat("volume", 1.0f);
            BgmToggle.isOn = (PlayerPrefs.GetInt("mute", 0) == 1) ? true : false;
        }
        else
        {
            BgmSlider.value = 1.0f;
            BgmToggle.isOn = true;
        }
        if (PlayerPrefs.HasKey("sound"))
        {
            soundSlider.value = PlayerPrefs.GetFloat("soundvalue", 1.0f);
            soundToggle.isOn = (PlayerPrefs.GetInt("sound", 0) == 1) ? true : false;
        }
        else
        {
            soundSlider.value = 1.0f;
            soundToggle.isOn = true;
        }
	}
	
	public void BgmToggleChange ()
    {
        AudioPlayer.SetVolume(AudioTypeCode.Music, BgmToggle.isOn ? BgmSlider.value : 0.0f);

        // "mute" stores 1 when music is on.
        PlayerPrefs.SetInt("mute", (BgmToggle.isOn) ? 1 : 0);
        PlayerPrefs.Save();
    }
	
	public void BgmSliderChange ()
    {
        AudioPlayer.SetVolume(AudioTypeCode.Music, BgmToggle.isOn ? BgmSlider.value : 0.0f);
        PlayerPrefs.SetFloat("volume", BgmSlider.value);
        PlayerPrefs.Save();
    }
	
	public void SoundToggleChange ()
    {
        AudioPlayer.SetVolume(AudioTypeCode.UI, soundToggle.isOn ? soundSlider.value : 0.0f);
        PlayerPrefs.SetInt("sound", (soundToggle.isOn) ? 1 : 0);
        PlayerPrefs.Save();
    }
	
	public void SoundSliderChange ()
    {
        AudioPlayer.SetVolume(AudioTypeCode.UI, soundToggle.isOn ? soundSlider.value : 0.0f);
        PlayerPrefs.SetFloat("soundvalue", soundSlider.value);
        PlayerPrefs.Save();
    }

    public void QuitLoginOnClick()
    {
        // QuitLogin is passed as the dialog callback.
        MessageBox.ShowMessage("退出登录","即将退出游戏返回登录页面",MessageBoxButtonChoice.OkAndCancel , QuitLogin);
    }

    //退出登录
    public void QuitLogin()
    {
        MessageTipControl.Instance.BeginLoading();
        Selrifen.NetWorker.Message quitMes = new ReqQuitPlayerMessage();
        // The quit request is queued and the send queue flushed before event handlers, game state
        // and player data are torn down.
        Networker.Instance.SendMessage(quitMes, quitMes.GetId());
        Networker.Instance.ReflushSendQueue();

        Singleton<EventManager>.Instance.UnRegisterAll();
        Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.Login);
        FOTEventDispatch.BroardcastEvent(EventType.LoginOut);

        //清空玩家数据
        Player.PlayerData.ClearInof();

        //这里要进行GameCenter的重置
        GameCenter.ResetSystem();
        KTPlayManager.LogOut();
        // Runs last, once player data and systems have been reset.
        Resources.UnloadUnusedAssets();
        GC.Collect();

    }

    /// <summary>
    /// 前往客服中心
    /// </summary>
    public void 前往客服中心()
    {
        Selrifen.SelrifenSDK.SelrifenSDK.Instance.ShowHelpShift();
    }
}
