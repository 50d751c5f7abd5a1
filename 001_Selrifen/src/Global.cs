/*
 * Holds the game's major and minor version numbers as read-only statics.
 */
using System;
using RalsaRa;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Global
{
    /// <summary>
    /// 版本号
    /// </summary>
    public static readonly int 游戏大版本号 = 1;
    public static readonly int 游戏中版本号 = 9;
}
