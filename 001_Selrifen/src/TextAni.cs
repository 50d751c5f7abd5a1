/*
 * Shows a localized text followed by a growing part of ed, adding one character every delaytime
 * seconds and starting again from none after the whole of ed is shown. Ordinary mode localizes the
 * key in st, while Random mode picks one of nine TextAniContent names as the key.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class TextAni : MonoBehaviour
{
    public enum TextAniType
    {
        Ordinary = 1,
        Random = 2,
    }


    public string st;
    public string ed;
    public float delaytime;

    public TextAniType textType = TextAniType.Ordinary;

    private Text uiText;
    private int maxnum;
    private int num = 0;
    private float d = 0;
    /// <summary>
    /// Keeps the untranslated key so that later language changes translate the key again instead of
    /// already translated text.
    /// </summary>
    private string stKey;

    void Start()
    {
        uiText = GetComponent<Text>();

        maxnum = ed.Length;
        if (textType == TextAniType.Ordinary)
        {
            if (stKey == null)
                stKey = st;
            st = LanguageTool.GetTextByKey(stKey);
        }
        else if (textType == TextAniType.Random)
        {
            var randAnimTip = new System.Random();
            // Next(9) gives 0 to 8, and that enum value's name is used as the text key.
            var tipId = randAnimTip.Next(9);
            st = LanguageTool.GetTextByKey(((TextAniContent)tipId).ToString());
        }
        uiText.text = st;
    }

    void Update()
    {
        if (gameObject.activeInHierarchy == false)
            return;
        d += Time.deltaTime;
        if (d < delaytime)
            return;
        // Subtracting keeps the leftover time, so the pace does not drift with the frame rate.
        d -= delaytime;
        num++;
        // Example with ed "...": the suffix goes "", ".", "..", "...", then back to "".
        if (num > maxnum)
            num = 0;
        uiText.text = string.Format("{0}{1}", st ,ed.Substring(0, num));
    }
    public void InitLanguage()
    {
        if (textType == TextAniType.Ordinary)
        {
            if (stKey == null)
                stKey = st;
            st = LanguageTool.GetTextByKey(stKey);
        }
        else if (textType == TextAniType.Random)
        {
            var randAnimTip = new System.Random();
            var tipId = randAnimTip.Next(9);
            st = LanguageTool.GetTextByKey(((TextAniContent)tipId).ToString());
        }
        // Fetches the Text itself, since this can be called before Start.
        if (uiText == null)
            uiText = GetComponent<Text>();
        uiText.text = st;
    }
}
