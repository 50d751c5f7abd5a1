/*
 * Holds login data as strings: OnLoginCallback fills it from JSON by field name, while an account
 * switch sets only UserID, token, PlatformParams and AndroidID.
 */
namespace Selrifen.SelrifenSDK
{
    public class SDKLoginObject {

        public string Login;
        public string UserID;
        public string token;
        public string PlatformParams;
        public string AndroidID;

        public string SystemVersion;
        public string PhoneModel;
        public string Country;
        public string PhoneLanguage;
        public string PlatformID;
        public string AdvertisingId;
    }
}
