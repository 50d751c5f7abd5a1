/*
 * Shows the details of one head cell: its icon, how long it lasts, its unlock condition and
 * whether the use button is enabled. OnRefreshHeadPreview receives the cell, either from
 * UIHeadList directly or through the UIRefreshHeadPreview event, and fills the fixed parts once.
 * Update rewrites the duration text every frame from the cell's HeadData. OnUseHead sends the
 * chosen head id to the server.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Selrifen.NetWorker;
using SimpleJSON;

public class UIHeadPreview : MonoBehaviour
{
    public Text serviceLife;
    public Text condition;
    public Image headIcon;
    public Button useButton;
    public Image useButtonImage;
    public Material disColor;
    /// <summary>
    /// The cell being previewed. It is null after a null or config-less refresh, which stops Update
    /// from writing any text.
    /// </summary>
    private UIHeadItem headItem; 
	// Use this for initialization
	void Start () {
        Singleton<EventManager>.Instance.RegisterEventHandle<UIHeadItem>(UIEventDefine.UIRefreshHeadPreview, OnRefreshHeadPreview);
	}

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<UIHeadItem>(UIEventDefine.UIRefreshHeadPreview, OnRefreshHeadPreview);
    }
	
	// Update is called once per frame
	void Update () {
        if (headItem != null)
        {
            // dateTime holds the Limit value recorded on activation, or 0 after expiry; it is
            // parsed as a time through its string form.
            DateTime dt = TimeUtils.GetTime(headItem.Data.dateTime.ToString());
            int dateTimeInt = TimeUtils.ConvertDateTimeInt(dt);
            // Unowned heads show the configured length: a negative LimitTime means permanent,
            // otherwise it is a number of days. Owned heads show permanent, or the text from
            // TimeUtils.SplitTimeMinutes.
            if(!headItem.Data.isHave)
            {
                if(headItem.CfgInfo.LimitTime < 0)
                {
                    serviceLife.text = LanguageTool.GetTextByKey("永久");
                }
                else
                {
                    serviceLife.text = headItem.CfgInfo.LimitTime.ToString() + LanguageTool.GetTextByKey("天");
                }    
                
            }
            else
            if (headItem.Data.isPermanent)
            {
                serviceLife.text = LanguageTool.GetTextByKey("永久");
            }
            else
            {
                serviceLife.text = TimeUtils.SplitTimeMinutes(dt);
            }
        }
	}

    public void OnRefreshHeadPreview(UIHeadItem item)
    {
        if (item != null && item.CfgInfo != null)
        {
            headItem = item;
            headIcon.sprite = CustomResources.GetSpriteByName("UI/Head/" + item.CfgInfo.CardId);
            // Only owned heads can be used. Unowned ones get a disabled button drawn with the
            // disColor material.
            if (item.Data.isHave)
            {
                useButton.interactable = true;
                useButtonImage.material = null;
            }
            else
            {
                useButton.interactable = false;
                useButtonImage.material = disColor;
            }
            // Cleared first so a missing or unrecognised Unlock entry leaves no text from the
            // previous cell.
            condition.text = string.Empty;
            string temp = LanguageTool.GetTextByKey(item.CfgInfo.Unlock_txt);
            // Unlock is a JSON array. Its first element selects the condition kind; its second,
            // where used, is a localisation key or a card id. The Unlock_txt template, prefixed
            // with two spaces, is formatted with the localised second element. Kinds 5 to 8 and 11
            // to 13 use the template alone, and kinds outside 0 to 15 leave the text empty.
            JSONNode jn = JSON.Parse(item.CfgInfo.Unlock);
            if (jn != null)
            {
                JSONArray ob = jn.AsArray;
                if (ob != null)
                {
                    if (int.Parse(ob[0]) == 0)
                    {
                        condition.text = string.Format(string.Format("  " + temp, LanguageTool.GetTextByKey(ob[1])));
                    }
                    else if (int.Parse(ob[0]) == 1)
                    {
                        // Kind 1 treats the second element as a card id, looks the card up in
                        // GameDatas.Cards_Dic and shows the localised text for "Name" plus its ID.
                        dCard_Unit dcb = GameDatas.Cards_Dic[int.Parse(ob[1])] as dCard_Unit;
                        condition.text = string.Format(string.Format("  " + temp , LanguageTool.GetTextByKey("Name" + dcb.ID)));
                    }
                    else if (int.Parse(ob[0]) == 2)
                    {
                        condition.text = string.Format(string.Format("  " + temp , LanguageTool.GetTextByKey(ob[1])));
                    }
                    else if (int.Parse(ob[0]) == 3)
                    {
                        condition.text = string.Format(string.Format("  " + temp , LanguageTool.GetTextByKey(ob[1])));
                    }
                    else if (int.Parse(ob[0]) == 4)
                    {
                        condition.text = string.Format(string.Format("  " + temp , LanguageTool.GetTextByKey(ob[1])));
                    }
                    else if (int.Parse(ob[0]) == 5)
                    {
                        condition.text = string.Format(string.Format("  " + temp));
                    }
                    else if (int.Parse(ob[0]) == 6)
                    {
                        condition.text = string.Format(string.Format("  " + temp));
                    }
                    else if (int.Parse(ob[0]) == 7)
                    {
                        condition.text = string.Format(string.Format("  " + temp));
                    }
                    else if (int.Parse(ob[0]) == 8)
                    {
                        condition.text = string.Format(string.Format("  " + temp));
                    }
                    else if (int.Parse(ob[0]) == 9)
                    {
                        condition.text = string.Format(string.Format("  " + temp , LanguageTool.GetTextByKey(ob[1])));
                    }
                    else if (int.Parse(ob[0]) == 10)
                    {
                        condition.text = string.Format(string.Format("  " + temp , LanguageTool.GetTextByKey(ob[1])));
                    }
                    else if (int.Parse(ob[0]) == 11)
                    {
                        condition.text = string.Format(string.Format("  " + temp));
                    }
                    else if (int.Parse(ob[0]) == 12)
                    {
                        condition.text = string.Format(string.Format("  " + temp));
                    }
                    else if (int.Parse(ob[0]) == 13)
                    {
                        condition.text = string.Format(string.Format("  " + temp));
                    }
                    else if (int.Parse(ob[0]) == 14)
                    {
                        condition.text = string.Format(string.Format("  " + temp, LanguageTool.GetTextByKey(ob[1])));
                    }
                    else if (int.Parse(ob[0]) == 15)
                    {
                        condition.text = string.Format(string.Format("  " + temp , LanguageTool.GetTextByKey(ob[1])));
                    }
                }
            }           
        }
        else
        {
            headItem = null;
            useButton.interactable = false;
            useButtonImage.material = disColor;
            headIcon.sprite = null;
            serviceLife.text = string.Empty;
            condition.text = string.Empty;
        }
    }

    /// <summary>
    /// Needs headItem to have been set by an earlier preview refresh. The request carries only the
    /// head's config id.
    /// </summary>
    public void OnUseHead()
    {
        ReqSetHeadMessage send = new ReqSetHeadMessage();
        send.HeadId = headItem.CfgInfo.Id;
        Networker.Instance.SendMessage(send, send.GetId());
    }
}
