/*
 * Loads the champion record item prefab on Awake and exposes a content transform to hold items.
 */
using UnityEngine;

public class UIPVPChampionRecordForm : MonoBehaviour {

    private Transform m_transform;
    private GameObject m_itemPrefab;
    public Transform m_itemContent;

    private void Awake()
    {
        m_itemPrefab = CustomResources.GetPrefabByName("UI/PVP/ChampionRecordItem");
    }
	void Start () {

    }

    void Update()
    {

    }

    public void Refresh()
    {


    }
}
