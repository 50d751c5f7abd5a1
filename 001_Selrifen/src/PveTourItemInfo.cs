/*
 * Scene marker that EditPveTournament finds and rebuilds. It holds one 活动特殊关卡 along with its icon
 * Image and TweenColor.
 */
using System.Runtime;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class PveTourItemInfo : MonoBehaviour
{
	[SerializeField]
	public Image imageIcon;

	public TweenColor tcImage;

	public 活动特殊关卡 _关卡;

	private void Start()
	{
	}
}
