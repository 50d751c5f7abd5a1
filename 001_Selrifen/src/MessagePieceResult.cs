/*
 * Popup showing a card result: Awake caches the text and card view under "Image" and hooks OK to
 * deactivate the popup, and ShowMessage fills both.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePieceResult : MonoBehaviour {
	private Text messageText;
	private UICardCommonForm card;
	private void Awake()
	{
		transform.Find("Image/Ok_Button").GetComponent<Button>().onClick.AddListener(this.CloseWin);
		messageText = transform.Find("Image/Message_Text").GetComponent<Text>();
		card = transform.Find("Image/Frame/UICardCommonForm").GetComponent<UICardCommonForm>();
	}
	void Start () {
		
	}

	public void ShowMessage(int cardID,string message = "")
	{
		string cardName = UITool.getCardNameWithColor(cardID);
		// An empty message falls back to the localized key formatted with the colored card name.
		if (message != string.Empty)
		{
			messageText.text = message;
		}
		else
		{
			messageText.text = LanguageTool.GetTextByKey("恭喜你成功合成", cardName);
		}

		card.Refresh(cardID, 0);
	}
	private void CloseWin()
	{
		gameObject.SetActive(false);
	}
}
