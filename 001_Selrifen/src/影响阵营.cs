public enum 影响阵营
{
    我方,
    敌方,
    双方
}
