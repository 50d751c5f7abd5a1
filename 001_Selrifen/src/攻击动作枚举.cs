public enum 攻击动作枚举
{
    None,
    普攻,
    Skill1,
    Skill2,
    Skill3
}
