namespace Selrifen.SelrifenSDK
{
    /// <summary>
    /// Reply types from the native SDK, matched by name against the first field of its reply.
    /// </summary>
    public enum CallbackType
    {
        InitSuccessCallback,
        RegisterCloseCallback,
        LoginCallback,
        SwichAccountCallback,
        GameCenterCloseCallback,
        PlatformToGameLogoutCallBack,
        PayCallback,
        GetPayListCallback,
        GetServerListCallback,
        GetNoticeListCallback,
        GetEveDataCallback,
        GetClientIdCallback,
        GetProductCallback,
        queryInventoryAsync,
    }
}
