/*
 * Fills a scroll view with friend items for a black list, reusing existing children and creating
 * new ones from the FriendItem prefab. Clicking an item toggles its check mark through
 * onSelectPlayer.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBlackListForm : MonoBehaviour {
    public Transform m_friendScrollView;
    private GameObject m_friendItem;
    List<FriendItem> m_blackItemList = new List<FriendItem>();
    // Use this for initialization
    void Awake()
    {
        m_friendItem = CustomResources.GetPrefabByName("UI/Social/FriendItem");
	}
    void Start()
    {
	
	}
    // Update is called once per frame
	void Update () 
    {
	
	}
    public void RefreshBlackListItem()
    {
        List<FriendInfo> friends = new List<FriendInfo>();
        for (int index = 0; index < friends.Count; ++index)
        {
            Transform item = null;
            // Children are reused by position, and a new item is instantiated only when the scroll
            // view has fewer children than the list needs.
            if (m_friendScrollView.childCount <= index)
            {
                item = Instantiate(m_friendItem).transform;
                item.parent = m_friendScrollView;
                item.localScale = Vector3.one;
                item.localPosition = Vector3.zero;
            }
            else
            {
                item = m_friendScrollView.GetChild(index);
            }
            item.gameObject.SetActive(true);
            FriendItem friendItem = item.GetComponent<FriendItem>();
            friendItem.Refresh(friends[index]);
            // Each item reports its account back to onSelectPlayer when selected.
            friendItem.selectFriendCall = new System.Action<long>(onSelectPlayer);
            m_blackItemList.Add(friendItem);
        }
        // Children beyond the list length are hidden instead of destroyed, so a later refresh can
        // reuse them.
        if (m_friendScrollView.childCount >= friends.Count)
        {
            for (int index = friends.Count; index < m_friendScrollView.childCount;++index)
            {
                m_friendScrollView.GetChild(index).gameObject.SetActive(false);
            }
        }
    }
    private void onSelectPlayer(long account)
    {
        // Every tracked item whose account matches flips its check state.
        for (int index = 0; index < m_blackItemList.Count; ++index)
        {
            if( m_blackItemList[index].PlayerAccount == account)
            {
                m_blackItemList[index].Check(!m_blackItemList[index].isCheck());
            }
        }
    }
   
}
