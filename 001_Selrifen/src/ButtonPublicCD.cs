/*
 * Gives every button in buttonList one shared cooldown: the UIBeginCD event greys out and disables
 * all of them, and Update re-enables them all once CdTime seconds have passed. testingTime above 0
 * means a cooldown is running.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多个按钮公用一个CD
/// </summary>
public class ButtonPublicCD : MonoBehaviour
{
    public List<Button> buttonList = new List<Button>();

    public float CdTime = 0;//CD多少秒
    /// <summary>
    /// Elapsed cooldown time; 0 means no cooldown is running.
    /// </summary>
    private float testingTime = 0;//已经冷却时间
    void Start()
    {
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UIBeginCD, OnBeginCD);
    }

    void Update()
    {
        // Once the elapsed time reaches CdTime, every button gets its normal colour back and is
        // enabled, and the timer returns to 0.
        if(testingTime>0) 
        {
            testingTime += Time.deltaTime;
            if(testingTime>= CdTime)
            {//重置所有按钮cd，置灰也联动
                testingTime = 0;
                for (int i = 0; i < buttonList.Count; i++)
                { 
                    buttonList[i].image.color = ColorBlock.defaultColorBlock.normalColor;
                    buttonList[i].enabled = true;
                }
            }
        }     
    }

    private void OnBeginCD()
    {//开启冷却
        // Starts at the frame time rather than 0 so that Update sees a running cooldown.
        testingTime = Time.deltaTime;
        //置灰所有按钮，不响应点击事件
        for (int i = 0; i < buttonList.Count; i++)
        {
            buttonList[i].image.color = ColorBlock.defaultColorBlock.disabledColor;
            buttonList[i].enabled = false;
        }
    }

    void OnDestroy()
    {
        // Removes the handler registered in Start so the event no longer calls into a destroyed
        // object.
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UIBeginCD, OnBeginCD);
    }
}
