/*
 * Pages through head icons in a grid, filtered by type and optionally by ownership, and keeps a
 * checkbox highlight on the player's current head or the clicked one. InitHeadIcon must run first:
 * it builds one UIHeadItem per head and fills tempList, and until then RefreshHeadItem returns
 * early. OnChangeHeadType and the page buttons rebuild tempList or move pageNum, then
 * RefreshHeadItem maps each cell to tempList[cell + pageNum * pageCount]. Handlers registered in
 * Start react to clicks, the owned-only filter, head changes, activations and expiries, and are
 * removed on logout.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Selrifen.NetWorker;
using SimpleJSON;

public class UIHeadList : MonoBehaviour
{
    public ScrollRect scrollRect;
    public GridLayoutGroup headGrid;
    public Button leftBtn;
    public Button rightBtn;
    public Text pageText;
    public Image checkBox;
    public UIHeadItem headItem;
    public UIHeadPreview headPreview;
    private HeadType headType;
    /// <summary>
    /// Heads per page; used both to count pages and to offset cells into tempList.
    /// </summary>
    private static int pageCount = 15;
    private int pageNum = 0;
    private int pageTotal = 0;
    private List<HeadData> tempList = new List<HeadData>();
    private List<UIHeadItem> HeadObject = new List<UIHeadItem>();
    /// <summary>
    /// When true, OnChangeHeadType drops heads whose isHave is false.
    /// </summary>
    private bool isHaveShow = false;
    private UIHeadItem selectedItem;

	// Use this for initialization
	void Start () {
        // RefreshHeadItem also broadcasts UIRefreshHeadPreview, so the list's own refreshes pass
        // through OnClickHeadItem and update selectedItem.
        Singleton<EventManager>.Instance.RegisterEventHandle<UIHeadItem>(UIEventDefine.UIRefreshHeadPreview, OnClickHeadItem);
        Singleton<EventManager>.Instance.RegisterEventHandle<bool>(UIEventDefine.UIHaveHead, OnHaveHead);
        Singleton<EventManager>.Instance.RegisterEventHandle<T_headBean>(UIEventDefine.UIRefreshHead, OnChangeHead);
        Singleton<EventManager>.Instance.RegisterEventHandle<HeadInfo>(UIEventDefine.UIActivation, OnActivateHead);
        Singleton<EventManager>.Instance.RegisterEventHandle<int>(UIEventDefine.UIUndoActivation, OnBeOverdueHead);
        FOTEventDispatch.RegisterEvent(EventType.LoginOut, OnConnect);
	}

    /// <summary>
    /// Runs on logout and undoes every EventManager registration made in Start; the LoginOut
    /// registration itself is not removed.
    /// </summary>
    private void OnConnect(object ob)
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle<UIHeadItem>(UIEventDefine.UIRefreshHeadPreview, OnClickHeadItem);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<bool>(UIEventDefine.UIHaveHead, OnHaveHead);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<T_headBean>(UIEventDefine.UIRefreshHead, OnChangeHead);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<HeadInfo>(UIEventDefine.UIActivation, OnActivateHead);
        Singleton<EventManager>.Instance.UnRegisterEventHandle<int>(UIEventDefine.UIUndoActivation, OnBeOverdueHead);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        RefreshHeadItem();
    }

    public void InitHeadIcon()
    {      
         //代码生成
         for (int i = 0; i < SrcFactory.t_headContainer.GetList.Count; i++)
         {
             HeadObject.Add(CreateGrid(i, GameCenter.headSystem.AllHeadData[i]));
             tempList.Add(GameCenter.headSystem.AllHeadData[i]);
         }      
        RefreshPermanentHead();
         // The page count rounds up: 32 heads give a = 2 and b = 2, b becomes 1, so pageTotal is
         // 3.
         int a = GameCenter.headSystem.AllHeadData.Count / pageCount;
         int b = GameCenter.headSystem.AllHeadData.Count % pageCount;
         if (b > 0)
         {
             b = 1;
         }
         pageTotal = a + b;
         pageText.text = (pageNum + 1).ToString() + "/" + pageTotal;
    }

    //只负责永久的刷新
    public void RefreshPermanentHead()
    {
        // Greys every cell, then ungreys the owned ones. The checkbox and preview move to the cell
        // whose config id equals Player.PlayerData.Head, or to the first cell if none matches. The
        // preview is called directly rather than through the broadcast, so selectedItem is left
        // unchanged.
        bool IsAnyHead = false;
        for (int i = 0; i < HeadObject.Count; i++)
        {
            HeadObject[i].RefreshHeadColor(false);
            if (HeadObject[i].Data != null && HeadObject[i].Data.isHave)
            {
                HeadObject[i].RefreshHeadColor(true);
                if (Player.PlayerData.Head == HeadObject[i].CfgInfo.Id)
                {
                    HeadObject[i].RefreshUse(true);
                    // The checkbox is reparented under the cell's effectObj and zeroed so it sits
                    // on that cell; setting its scale to one makes it visible again.
                    checkBox.rectTransform.parent = HeadObject[i].effectObj.transform;
                    checkBox.rectTransform.anchoredPosition3D = Vector3.zero;
                    checkBox.transform.localScale = Vector3.one;
                    headPreview.OnRefreshHeadPreview(HeadObject[i]);
                    IsAnyHead = true;
                }
            }
        }
        if (!IsAnyHead)
        {
            checkBox.rectTransform.parent = HeadObject[0].effectObj.transform;
            checkBox.rectTransform.anchoredPosition3D = Vector3.zero;
            checkBox.transform.localScale = Vector3.one;
            headPreview.OnRefreshHeadPreview(HeadObject[0]);
        }
    }

    public void OnClickHeadItem(UIHeadItem item)
    {
        selectedItem = item;
        checkBox.rectTransform.parent = item.effectObj.transform;
        checkBox.rectTransform.anchoredPosition3D = Vector3.zero;
        checkBox.transform.localScale = Vector3.one;
    }

    public void OnHaveHead(bool ishave)
    {
        isHaveShow = ishave;
        OnChangeHeadType(headType);
    }

    public void OnChangeHeadType(HeadType hType)
    {
        // A scale of zero hides the checkbox until RefreshHeadItem places it again.
        checkBox.transform.localScale = Vector3.zero;
        headType = hType;
        pageNum = 0;
        int a = 0;
        int b = 0;
        tempList.Clear();
        GameCenter.headSystem.GetHeadByType(hType,ref tempList);
        if (isHaveShow)
        {
            // Iterating backwards keeps removals from shifting entries not yet visited.
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                if (!tempList[i].isHave)
                {
                    tempList.Remove(tempList[i]);
                }
            }
            a = tempList.Count / pageCount;
            b = tempList.Count % pageCount;
        }
        else
        {
            a = tempList.Count / pageCount;
            b = tempList.Count % pageCount;
        }
        if (b > 0)
        {
            b = 1;
        }
        pageTotal = a + b;
        // An empty filter result gives zero pages, so the page label is cleared rather than
        // showing 1/0.
        if (pageTotal > 0)
        {
            pageText.text = (pageNum + 1).ToString() + "/" + pageTotal;
        }
        else
        {
            pageText.text = string.Empty;
        }
        RefreshHeadItem();
    }

    public void OnPageLeft()
    {
        // pageNum is zero-based and stays between 0 and pageTotal - 1. The right button stops when
        // the next page would reach pageTotal.
        if (pageNum < 1)
        {
            return;
        }
        pageNum--;
        pageText.text = (pageNum + 1).ToString() + "/" + pageTotal;
        RefreshHeadItem();
    }

    public void OnPageRight()
    {
        if (pageNum + 1 >= pageTotal)
        {
            return;
        }
        pageNum++;
        pageText.text = (pageNum + 1).ToString() + "/" + pageTotal;
        RefreshHeadItem();
    }

    private void RefreshHeadItem()
    {
        bool isAnyHead = false;
        // Before InitHeadIcon has created the cells there is nothing to refresh.
        if(checkBox == null || HeadObject.Count == 0)
        {
            return;
        }
        checkBox.transform.localScale = Vector3.zero;
        for(int i = 0; i < HeadObject.Count; i++)
        {
            RefreshHeadIcon(i,HeadObject[i]);
        }
        // This second pass runs after every cell has its new data, so the match on
        // Player.PlayerData.Head checks the current page. Hidden cells have a null CfgInfo and
        // never match.
        for (int i = 0; i < HeadObject.Count; i++)
        {
            if (HeadObject[i].CfgInfo != null && HeadObject[i].CfgInfo.Id == Player.PlayerData.Head)
            {
                isAnyHead = true;
                HeadObject[i].RefreshUse(true);
                checkBox.rectTransform.parent = HeadObject[i].effectObj.transform;
                checkBox.rectTransform.anchoredPosition3D = Vector3.zero;
                checkBox.transform.localScale = Vector3.one;
                Singleton<EventManager>.Instance.Broadcast<UIHeadItem>(UIEventDefine.UIRefreshHeadPreview, HeadObject[i]);
            }
        }
        // When the current head isn't on this page, the checkbox and preview fall back to the
        // first cell.
        if (!isAnyHead)
        {
            checkBox.rectTransform.parent = HeadObject[0].effectObj.transform;
            checkBox.rectTransform.anchoredPosition3D = Vector3.zero;
            checkBox.transform.localScale = Vector3.one;
            Singleton<EventManager>.Instance.Broadcast<UIHeadItem>(UIEventDefine.UIRefreshHeadPreview, HeadObject[0]);
        }
    }

    private void RefreshHeadIcon(int index, UIHeadItem item)
    {
        // Maps a cell to a list position: cell 4 on the second page (pageNum 1) shows
        // tempList[19]. A position past the end hides the cell.
        int n = index + pageNum * pageCount;
        if (n >= tempList.Count)
        {
            item.SetIcon(null);
        }
        else
        {
            item.SetIcon(tempList[index + pageNum * pageCount]);  
        }
        RefreshHeadCheck(item);
    }

    private void RefreshHeadCheck(UIHeadItem item)
    {      
        if (item != null && item.Data != null)
        {
            if (item.Data.isHave)
            {
                item.RefreshHeadColor(true);
            }
            else
            {
                item.RefreshHeadColor(false);
            }
        }
    }

    /// <summary>
    /// Raised by UIPlayerNameForm.SetPlayerHead. The bean isn't used, because RefreshHeadItem reads
    /// Player.PlayerData.Head again.
    /// </summary>
    void OnChangeHead(T_headBean head)
    {
        RefreshHeadItem();
    }

    private UIHeadItem CreateGrid(int index, HeadData data)
    {
        GameObject temp = null;
        // Each cell is a clone of the headItem template under the grid, named with the template
        // name plus its creation index.
        temp = GameObject.Instantiate(headItem.gameObject, headGrid.transform);
        temp.name = headItem.gameObject.name + index.ToString();
        temp.gameObject.SetActive(true);

        UIHeadItem tempItem = temp.GetComponent<UIHeadItem>();
        tempItem.SetIcon(data);
        return tempItem;
    }

    /// <summary>
    /// A Limit of 0 marks the head permanent, and any other value marks it timed. Limit is stored
    /// in dateTime, which UIHeadPreview converts through TimeUtils for display. Only the first
    /// matching cell is updated.
    /// </summary>
    public void OnActivateHead(HeadInfo head)
    {
        for (int i = 0; i < HeadObject.Count; i++)
        {
            if(HeadObject[i].CfgInfo != null && head.HeadId == HeadObject[i].CfgInfo.Id)
            {
                HeadObject[i].Data.isHave = true;
                if (head.Limit == 0)
                {
                    HeadObject[i].Data.isPermanent = true;
                }
                else
                {
                    HeadObject[i].Data.isPermanent = false;
                }
                HeadObject[i].RefreshHeadColor(true);
                HeadObject[i].Data.dateTime = head.Limit;
                break;
            }
        }    
    }

    /// <summary>
    /// Reverts a head to unowned. Its in-use mark is cleared only if it was the player's current
    /// head, and the checkbox is hidden if that head was the last selection.
    /// </summary>
    public void OnBeOverdueHead(int id)
    {
        for(int i = 0; i < HeadObject.Count; i++)
        {
            if(HeadObject[i].CfgInfo != null && id == HeadObject[i].CfgInfo.Id)
            {
                HeadObject[i].RefreshHeadColor(false);
                HeadObject[i].Data.isHave = false;
                HeadObject[i].Data.isPermanent = false;
                HeadObject[i].Data.dateTime = 0;
                if (Player.PlayerData.Head == id)
                {
                    HeadObject[i].RefreshUse(false);
                }
                break;
            }
        }     
        if(selectedItem != null && selectedItem.CfgInfo != null && selectedItem.CfgInfo.Id == id)
        {
            checkBox.transform.localScale = Vector3.zero;
        }
    }
}
