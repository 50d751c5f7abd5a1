/*
 * Disables a button after a click and re-enables it once CdTime seconds have passed, greying its
 * image in the meantime.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonState : MonoBehaviour
{
    public Button button;
    public float CdTime;

    private float testingTime = 0;

    void Start()
    {

    }


    void Update()
    {
        if (testingTime > 0)
        {
            testingTime += Time.deltaTime;
            if (testingTime >= CdTime)
            {
                testingTime = 0;
                button.image.color = ColorBlock.defaultColorBlock.normalColor;
                button.enabled =true;
            }
        }
    }

    public void OnClick()
    {
        // Starting at deltaTime rather than 0 marks the cooldown as running, since Update only
        // advances a positive timer.
        testingTime = Time.deltaTime;

        button.image.color = ColorBlock.defaultColorBlock.disabledColor;
        button.enabled = false;
    }
}
