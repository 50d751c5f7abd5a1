/*
 * Static registration hook that UIManager.OnInitialize calls after finding its roots.
 */
using UnityEngine;

public class UIRegisterManage
{
    public static void RegisterUIs()
    {
        UIManager uiManager = UIManager.Instance;
    }
}
