namespace Selrifen.SelrifenSDK
{
    /// <summary>
    /// Result codes of the native SDK's replies, matched by name; Unknown when the code is missing.
    /// </summary>
    public enum ResultCode
    {
        Unknown,
        Success,
        Fail,
        Cancel,
    }
}
