/*
 * Runs the recorded-fights screen. Start registers a handler for UIBattleVideoList, builds a fixed
 * pool of 20 ReplayItem rows under content and hides SceneCanvas. Show asks the server for the
 * list. The handler then copies GameCenter.battleVideoSystem.RecordList into the pool, so only the
 * first 20 records are ever shown.
 */
using UnityEngine;
using System.Collections.Generic;
using Selrifen.NetWorker;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ReplayControl : MonoBehaviour {

    public GameObject prefabVideo;
    public GameObject SceneCanvas;

    public Transform content;
    private static ReplayControl _instance;
    /// <summary>
    /// Awake stores the scene's component, so Instance gives that object once Awake has run.
    /// </summary>
    public static ReplayControl Instance {
        get {
            if (_instance == null){
                _instance = new ReplayControl();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Set by Show when no records are cached yet, so the canvas opens only after the list reply
    /// has filled the rows.
    /// </summary>
    bool isClick = false;

    List<ReplayItem> replayList = new List<ReplayItem>();

    void Awake() {
        _instance = this;
    }

    void OnDestroy() {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBattleVideoList, 消息处理_请求录像列表结果);
    }

	void Start () {

        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBattleVideoList, 消息处理_请求录像列表结果);

        for (int i = 0; i < 20; i++) {
            GameObject item = GameObject.Instantiate(prefabVideo);
            item.transform.SetParent(content);
            item.transform.localScale = Vector3.one;
            replayList.Add(item.GetComponent<ReplayItem>());
        }

        SceneCanvas.SetActive(false);

	}

    public void Show() {



        // Registers a close callback that hides the canvas again.
        UITool.RegisterCurrentForm(() => {
            SceneCanvas.SetActive(false);
        }
        );

        // Cached records let the canvas open at once with the old rows; they are redrawn when the
        // reply comes in.
        if (GameCenter.battleVideoSystem.RecordList.Count > 0) {
            SceneCanvas.SetActive(true);
        } else {
            isClick = true;
        }

        ReqFightRecordListMessage msg = new ReqFightRecordListMessage();
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    /// <summary>
    /// Rows past the record count are hidden, and ReplayItem.Refresh turns them back on when a
    /// later list is longer. Any exception is only logged with its stack trace, and isClick then
    /// stays set.
    /// </summary>
    public void 消息处理_请求录像列表结果() {
        try {
            for (int i = 0; i < replayList.Count; i++) {
                if (GameCenter.battleVideoSystem.RecordList.Count > i) {
                    replayList[i].Refresh(GameCenter.battleVideoSystem.RecordList[i]);
                } else {
                    replayList[i].gameObject.SetActive(false);
                }
            }

            if (isClick) {
                SceneCanvas.SetActive(true);
                isClick = false;
            }
        }
        catch (Exception ex) {
            Debug.Log(ex.StackTrace);
        }
    }

}
