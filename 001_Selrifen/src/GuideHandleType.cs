public enum GuideHandleType
{
    NPCDialog,
    Finger,
    PlayPrefab,
    ShowImage,
    PlayAnim = 4,
    ExitBattle = 5,
    FistBong,
    ExitGuide,
}
