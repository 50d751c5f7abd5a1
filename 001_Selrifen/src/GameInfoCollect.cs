/// <summary>
/// 行为统计节点 (SDK LogMark); the member names go to the native SDK as they are.
/// </summary>
public enum GameInfoCollect
{
    UpdateSucces,
    UpdateFail,
    StartSDKLand,
    LandSDKSuccess,
    ConnectGSStart,
    ConnectGSSuccess,
    ConnectGSFail,
    ConnectBeginSendMsg,
    EnterValidation,
    EnterCreateRoleFace,
    CreateRoleClientFail,
    CreateRoleSuccess,
    EnterGameSuccess,
}
