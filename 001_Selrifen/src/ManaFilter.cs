using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 费用筛选按钮
/// </summary>
public class ManaFilter : MonoBehaviour
{
    public int ManaFilterIndex;
    public Image SelectImage;
    public Action<int> SelectMana;
    private bool isSelected = false;

    public void OnClick()
    {
        isSelected = !isSelected;
        SelectImage.enabled = isSelected;
        SelectMana(isSelected ? ManaFilterIndex : -1);
    }

    public void CancelSelect()
    {
        isSelected = false;
        SelectImage.enabled = false;
    }
}
