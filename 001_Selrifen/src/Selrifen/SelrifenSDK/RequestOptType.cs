namespace Selrifen.SelrifenSDK
{
    /// <summary>
    /// ClientToSDK operations; the member names go to the native SDK as they are.
    /// </summary>
    public enum RequestOptType
    {
        ReqLogin,
        ReqLogout,
        ReqPay,
        ReqExit,
        ReqEveData,
        showSelrifenAccount,
        GetBindAccountFlag,
        showHelpShift,
        ReqClientID,
        ReqPayList,
        GoGameMain,
        share,
        CreatePlayer,
        LoginAnaly,
        PaySuccess,
        GetServerList,
        QQGroup,
    }
}
