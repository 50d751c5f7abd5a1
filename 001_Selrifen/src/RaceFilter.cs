/*
 * A race filter button. Awake finds the RaceItem image, LimitIcon and button. Refresh unlocks the
 * button for a race index and loads its normal and selected sprites. A click selects it, saves
 * "Race" plus the index as 1 in PlayerPrefs and reports the index through SelectRace. A click
 * never deselects; CancelSelect, called from elsewhere, restores the grey look and saves 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RaceFilter : MonoBehaviour
{


    /// <summary>
    /// 种族选择按钮
    /// </summary>
    public Image IconImage;

    public Action<int> SelectRace;

    [HideInInspector]
    public int RaceIndex;

    private Button RaceFilterBtn;

    //过滤框
    public Image RaceFilerImage;

    /// <summary>
    /// Stays locked until Refresh runs; a locked button has its click disabled and is tinted a
    /// half-transparent black.
    /// </summary>
    public bool isLocked = true;

    public bool isSelected = false;


    private Image LimteIcon;




    public Color mGary;

    private Color mLockColor;

    private Sprite SelectSprite;

    private Sprite noSelectSprite;

    void Awake()
    {
        //选择工具
        IconImage = transform.Find("RaceItem").GetComponent<Image>();

        LimteIcon = transform.Find("LimitIcon").GetComponent<Image>();

        RaceFilterBtn = IconImage.transform.GetComponent<Button>();

        RaceFilterBtn.onClick.AddListener(FilterCard);
        mGary = new Color(0.494f,0.494f,0.494f);
        mLockColor = new Color(0, 0, 0, 0.5f);
    }
    public void Start()
    {
        if (isSelected)
        {
            IconImage.color = Color.white;
        }
        RaceFilterBtn.enabled = !isLocked;
        if (isLocked)
        {
            // The lock tint is applied last, so it overrides the white of a selected button.
            IconImage.color = mLockColor;
        }
    }

    public void Refresh(int Index)
    {

        RaceIndex = Index;
        LimteIcon.gameObject.SetActive(false);
        isLocked = false;
        RaceFilterBtn.enabled = !isSelected;

        // A negative index drops the number from the path: index 3 gives "btn_race_img3_n", and -1
        // gives "btn_race_img_n".
        noSelectSprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + (RaceIndex >= 0 ? "" + RaceIndex : "") + "_n");
        SelectSprite = CustomResources.GetSpriteByName("UI/Common/btn_race_img" + (RaceIndex >= 0 ? "" + RaceIndex : "") + "_L");

        if (isSelected)
        {
            IconImage.color = Color.white;
            IconImage.sprite = SelectSprite;
        }
        else {
            IconImage.color = mGary;
            IconImage.sprite = noSelectSprite;
        }
        // isLocked was just set to false, so the button ends up enabled whatever the earlier
        // isSelected check set.
        RaceFilterBtn.enabled = !isLocked;
        if (isLocked)
        {
            IconImage.color = mLockColor;
        }
        
    }

    /// <summary>
    /// 点击过滤种族
    /// </summary>
    private void FilterCard()
    {
        // An already selected button returns at once, so a click only ever selects.
        if (isLocked || isSelected)
        {
            return;
        }
        isSelected = !isSelected;
        RaceFilterBtn.enabled = !isSelected;
        if (isSelected)
        {
            PlayerPrefs.SetInt("Race" + RaceIndex, 1);

            IconImage.color = Color.white;
            IconImage.sprite = SelectSprite;
        }
        if (SelectRace != null)
        {
            SelectRace(RaceIndex);
        }
        
    }


    /// <summary>
    /// 取消点击种族按钮
    /// </summary>
    public void CancelSelect()
    {
        isSelected = false;
        IconImage.sprite = noSelectSprite;
        IconImage.color = mGary;
        PlayerPrefs.SetInt("Race" + RaceIndex, 0);
        RaceFilterBtn.enabled = true;
    }


}
