namespace Selrifen.SelrifenSDK
{
    /// <summary>
    /// SetDatas record types; the member names go to the native SDK as they are.
    /// </summary>
    public enum DataTypes
    {
        DATA_CREATE_ROLE,
        DATA_LOGIN,
        DATA_ROLE_LEVELUP,
        DATA_SERVER_ROLE_INFO,
    }
}
