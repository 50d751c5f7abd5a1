/*
 * Shows one ranking row with its rank number, name and win count, and hides the rank icon.
 */
using UnityEngine;
using UnityEngine.UI;
public class RankTourItem : MonoBehaviour
{
	public Text RankText;
	public Text NameText;
	public Text winNumText;
	public Image RankIcon;

	// Use this for initialization
	void Start()
	{

	}

	public void Refresh(string name,int winNum,int rank)
	{
		RankIcon.enabled=false;
		RankText.enabled = true;
		RankText.text = rank.ToString();

		NameText.text = name;
		winNumText.text = winNum.ToString();
	}
}
