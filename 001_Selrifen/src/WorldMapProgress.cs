using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The badge over one island of the world map (prefab UI/PVE/MapProgressUI): the campaign's wins against its
/// total, and warStatus 1 when the campaign is open (campaign 1, or one the server has a record for), 0 when locked.
/// </summary>
public class WorldMapProgress : MonoBehaviour
{
    public Text textProgress;
    public GameObject goLock;
    public int warStatus;
    private int m_mapID;

    public void Refresh(int mapID)
    {
        m_mapID = mapID;
        warStatus = mapID == 1 || Player.获取玩家战役记录(mapID) != null ? 1 : 0;
        goLock.SetActive(warStatus == 0);
        textProgress.text = Player.GetPVEPassCount(mapID, true) + "/" + NewWorldMap.getMaxFightCount(mapID);
    }

    public void onEnterMap()
    {
        if (warStatus != 0)
        {
            ScenePVE.Instance.ShowWarMap(m_mapID, 1);
        }
    }
}
