/*
 * Pools a fixed set of floating tip objects for short messages and drives the loading,
 * battle-loading and reconnect overlays of the scene instance. Start builds MaxNum hidden tips
 * from the MessageTip prefab. The static ShowMessage hands out the next free tip, and each tip's
 * finished tween hides it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class MessageTipControl : MonoBehaviour
{
    public const int MaxNum = 4;
    private GameObject MessageTipPrefab;

    public static List<MessageTip> tipList = new List<MessageTip>();
    public static MessageTipControl Instance = null;

    public GameObject loadingObj, loadingBattleObj,reconnectObj;
    public TextAni loadingText;
    static int CurrentIndex = 0;
    private bool isLoading;


    #region MonoBehaviour

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        MessageTipPrefab = CustomResources.GetPrefabByName("MessageTip");
        tipList.Clear();
        // tipList is static and cleared first, so a newly started instance replaces the earlier
        // pool instead of adding to it.
        for (int i = 0; i < MaxNum; i++)
        {
            GameObject obj = Instantiate<GameObject>(Instance.MessageTipPrefab);
            obj.transform.parent = Instance.transform;
            obj.SetActive(false);
            tipList.Add(obj.GetComponent<MessageTip>());
        }
    }

    #endregion

    #region 


    public static void ShowMessage(string text, params object[] args)
    {
        // Messages beyond the fourth active tip are dropped, as is every message sent before Start
        // has filled the pool.
        if (CurrentIndex >= tipList.Count)
            return;
        MessageTip temp = tipList[CurrentIndex];
        temp.tipText.text =  LanguageTool.GetTextByKey(text, args);
        temp.transform.localPosition = Vector3.zero;
        temp.gameObject.SetActive(true);
        CurrentIndex++;
        temp.messageTweenPos.SetOnFinished(() =>
        {
            // Any tip finishing resets CurrentIndex to 0, so the next message reuses the first tip
            // even while later ones are still moving.
            if (CurrentIndex > 0)
                CurrentIndex = 0;
            temp.gameObject.SetActive(false);
        });
    }

    public void BeginLoading()
    {
        isLoading = true;
        StartCoroutine(ComeBeginLoad());
    }

    public void EndLoading()
    {
        isLoading = false;
        loadingObj.SetActive(false);
    }
    /// <summary>
    /// The indicator appears only if loading is still on after 0.2 s, and it is hidden 3 s later
    /// whether or not EndLoading was called.
    /// </summary>
    IEnumerator ComeBeginLoad()
    {
        yield return new WaitForSeconds(0.2f);
        if (isLoading)
        {
            loadingObj.SetActive(true);
            loadingText.InitLanguage();
        }
        else {
            loadingObj.SetActive(false);
        }
        yield return new WaitForSeconds(3f);
        loadingObj.SetActive(false);
    }

    public void showLoadingBattle() {
        loadingBattleObj.SetActive(true);
    }

    public void HideLoadingBattle() {
        loadingBattleObj.SetActive(false);
    }

    public void ShowReconnect() {
        reconnectObj.SetActive(true);
    }

    public void HideReconnect() {
        reconnectObj.SetActive(false);
    }
    #endregion
}
