/*
 * Shows a text banner for a set time and then fades it out. The object survives scene loads, and
 * the static TriggerNeonLamp forwards to the instance that ran Awake last.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeonLamp:MonoBehaviour
{
    static NeonLamp Instance = null;
    [SerializeField]
    Text lamp;
    [SerializeField]
    GameObject Root;
    [SerializeField]
    Animator animator;
    [HideInInspector]
    public bool isShow = false;
    [HideInInspector]
    public float timer = 0;
    void Awake()
    {
        Instance = this;
        GameObject.DontDestroyOnLoad(gameObject);
        Root.gameObject.SetActive(isShow);
    }

    void Update()
    {
        if (isShow)
        {
            // Show resets timer, so a new message restarts the countdown. When the countdown ends,
            // Root stays active and only the FadeOut trigger is set.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                isShow = false;
                animator.SetTrigger("FadeOut");
            }
        }
    }

    void ABC()
    {
        TriggerNeonLamp("abc",3);
    }

    public static void TriggerNeonLamp(string text, float duration)
    {
        Instance.Show(text, duration);
    }

    public void Show(string text, float duration)
    {
        timer = duration;
        lamp.text = text;
        animator.SetTrigger("Show");
        isShow = true;
        Root.gameObject.SetActive(isShow);
    }
}
