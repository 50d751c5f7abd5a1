public enum 选卡类型
{
    实例选择,
    界面显示,
}
