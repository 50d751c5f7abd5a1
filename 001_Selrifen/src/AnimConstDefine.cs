/*
 * Shared animation names for idle, casual idle, attack and skill.
 */
using UnityEngine;

public class AnimConstDefine {
    public static string Idle = "idle";
    public static string CasualIdle = "idle2";
    public static string Attack1 = "attack";
    public static string Skill = "skill";
}
