// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject) and the native SDK activity behind
// UnityPlayer.currentActivity. Every call is logged; ClientToSDK answers as the SDK does, by UnitySendMessage to the
// "SelrifenSDKCallBack" object: ReqLogin signs in a fixed local test user, GetServerList answers the servers of
// StreamingAssets/ServerList.json, ReqPay always fails (unpaid). Nothing else answers.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private const string CallbackObject = "SelrifenSDKCallBack";
        private const string TestUser = "{\"Login\":\"1\",\"UserID\":\"sdktest01\",\"token\":\"sdktest01\",\"PlatformParams\":\"android\","
            + "\"AndroidID\":\"0000000000000001\",\"SystemVersion\":\"stand-in\",\"PhoneModel\":\"stand-in\",\"Country\":\"CN\","
            + "\"PhoneLanguage\":\"zh\",\"PlatformID\":\"0\",\"AdvertisingId\":\"\"}";

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[SDK] " + methodName + " " + string.Join(" ", args.Select(a => a is string[] s ? "[" + string.Join(",", s) + "]" : a)));
            if (methodName != "ClientToSDK")
            {
                return;
            }
            switch ((string)args[0])
            {
                case "ReqLogin":
                    SendMessage("Callback", "LoginCallback_Success_" + TestUser);
                    break;
                case "GetServerList":
                    SendMessage("CallbackByCallFunction", "SDK_GetServerListCallback_" + ServerList());
                    break;
                case "ReqPay":
                    SendMessage("Callback", "PayCallback_Fail");
                    break;
            }
        }

        private static string ServerList()
        {
            string path = Application.streamingAssetsPath + "/ServerList.json";
            if (!File.Exists(path))
            {
                return "Fail";
            }
            JsonArray servers = new JsonArray(JsonNode.Parse(File.ReadAllText(path))["data"]["list"].AsArray().Select(s => (JsonNode)new JsonObject
            {
                ["ip"] = s["ip"].ToString(),
                ["port"] = s["port"].ToString(),
                ["serverId"] = s["serverid"].ToString(),
                ["serverName"] = s["name"].ToString(),
                ["status"] = s["status"].ToString(),
            }).ToArray());
            return "Success_" + servers.ToJsonString();
        }

        private static void SendMessage(string method, string message)
        {
            GameObject receiver = GameObject.Find(CallbackObject);
            if (receiver == null)
            {
                Debug.LogWarning("[SDK] no " + CallbackObject + " object for " + method + ": " + message);
                return;
            }
            receiver.SendMessage(method, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        // The only static read is UnityPlayer.currentActivity: the SDK activity above.
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject();
        }
    }
}
