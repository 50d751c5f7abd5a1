/*
 * Holds Inspector references for one race ranking row: progress image, race icon, and rank, name
 * and star texts.
 */
using UnityEngine.UI;
using UnityEngine;
/// <summary>
/// 种族排名
/// </summary>
public class RaceRank : MonoBehaviour {
    public Image imageProgress;
    public Image imageRace;
    public Text textRank;
    public Text textRaceName;
    public Text textRaceStar;

	void Start () {
    }

    public void Refresh()
    {

    }
}
