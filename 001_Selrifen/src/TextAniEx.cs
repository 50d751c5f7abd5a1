/*
 * Same dot animation as TextAni but for a fixed key only: every delaytime seconds the shown part
 * of ed grows by one character and starts again from none after all of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAniEx : MonoBehaviour
{
    public string st;
    public string ed;
    public float delaytime;

    private Text uiText;
    private int maxnum;
    private int num = 0;
    private float d = 0;
    private string stKey;
    void Start()
    {
        uiText = GetComponent<Text>();
       
        maxnum = ed.Length;
        // Stores the key from the Inspector value before st is replaced with its translation.
        stKey = st;
        st = LanguageTool.GetTextByKey(stKey);
       

        uiText.text = st;
    }
    void Update()
    {
        d += Time.deltaTime;
        if (d < delaytime)
            return;
        // The leftover time carries over to the next step.
        d -= delaytime;
        num++;
        if (num > maxnum)
            num = 0;
        uiText.text = string.Format("{0}{1}", st, ed.Substring(0, num));
    }
    public void InitLanguage()
    {
        // Uses the key and Text stored in Start; until Start has run, both are still unset.
        st = LanguageTool.GetTextByKey(stKey);
        uiText.text = st;
    }
}
