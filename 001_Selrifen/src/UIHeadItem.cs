/*
 * One selectable head-icon cell. It holds the HeadData and its T_headBean config, shows maskImage
 * when the head isn't owned, and shows or hides its in-use mark. On click it broadcasts itself so
 * the head list and the preview can react.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHeadItem : MonoBehaviour
{
    public Image background;
    public Image icon;
    public Image maskImage;
    public Text iconText;
    public Image UseSign;
    public GameObject effectObj;
    static Color color = new Color(0.21f, 0.21f, 0.21f);
    public T_headBean CfgInfo;
    public HeadData Data;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RefreshHeadColor(bool isHave = true)
    {
        if (isHave == true)
        {
            maskImage.enabled = false;
        }
        else
        {
            maskImage.enabled = true;
        }
    }

    public void RefreshUse(bool isUse)
    {
        if (isUse)
        {
            UseSign.enabled = true;
            iconText.enabled = true;
        }
        else
        {
            UseSign.enabled = false;
            iconText.enabled = false;
        }
    }

    /// <summary>
    /// A null info hides the cell and clears both references, so callers can use it to blank out
    /// unused page slots. Otherwise the in-use mark is cleared, and the caller has to set it again.
    /// </summary>
    public void SetIcon(HeadData info)
    {
        if (info != null)
        {           
            Data = info;
            CfgInfo = info.headCfg;
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            RefreshUse(false);
            icon.sprite = CustomResources.GetSpriteByName("UI/Head/" + info.headCfg.CardId);                     
        }
        else
        {
            Data = null;
            CfgInfo = null;
            gameObject.SetActive(false);
        }
    }


    public void OnClick()
    {
        Singleton<EventManager>.Instance.Broadcast<UIHeadItem>(UIEventDefine.UIRefreshHeadPreview, this);
    }
}
