/*
 * Keeps one object alive across scene loads and forwards the app's pause, resume and quit events
 * to the analytics library's session calls.
 */
using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }

    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Analytics.onPause();
        }
        else
        {
            Analytics.onResume();
        }
    }

    private void OnApplicationQuit()
    {
        Analytics.onKillProcess();
    }
}
