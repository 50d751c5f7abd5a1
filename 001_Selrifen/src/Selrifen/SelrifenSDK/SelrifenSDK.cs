/*
 * Builds requests for a native Android SDK and parses the SDK's text replies. The public Do,
 * Request and Event methods build arguments, often LitJson objects turned into strings. They hand
 * these to four abstract hooks (CallFunc, CallSetDatas, CallLogMark, CallStatistics), which a
 * platform subclass implements. Replies arrive as underscore-separated strings in Callback or
 * CallbackByCallFunction; these split off a callback type and a result code, map both to enums
 * with ParseEnum, and dispatch to private handlers. The handlers push results into Title, PayShop
 * and DaemonSystem; a successful login, for example, triggers GetServerList, and that request's
 * reply later refreshes the title screen's server list.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Selrifen.SelrifenSDK
{
    /// <summary>
    /// Base for platform back ends: a subclass only decides how each hook reaches the native side,
    /// while all payload building and reply parsing stay in this class.
    /// </summary>
    public abstract class SelrifenSDK
    {
        /// <summary>
        /// The one shared instance, created on first access to Instance and kept for the rest of
        /// the run.
        /// </summary>
        private static SelrifenSDK _instance;

        public static SelrifenSDK Instance
        {
            get
            {
                // Lazy creation: the getter always builds SelrifenSDKAndroid and never
                // SelrifenSDKDefault, so every caller shares that Android back end.
                if (_instance == null)
                {
                    _instance = new SelrifenSDKAndroid();
                }

                return _instance;
            }
        }

        //call 
        protected abstract void CallFunc(RequestOptType funcType, params string[] args);//核心类型
        protected abstract void CallSetDatas(DataTypes funcType, string jsonParam);//SetData
        protected abstract void CallLogMark(GameInfoCollect CollectType, string jsonParam);//LogMark
        protected abstract void CallStatistics(StatisticsType CollectType, params string[] args);//StatisticEvent

        //funcType:: Login
        public void DoLogin()
        {
            CallFunc(RequestOptType.ReqLogin);
        }
        //funcType:: Logout
        public void DoLogout()
        {
            CallFunc(RequestOptType.ReqLogout);
        }
        //funcType:: Pay
        public void DoPay(int 支付获得金币,float 商品价格,string 描述,string item_id,string 商品名,int 角色等级)
        {

            // Sends two JSON strings in a fixed order: first this role and server record, then the
            // item record. Account, player name, server id and server name are read from
            // ClientSetting and Player at call time, so they must already be set when a purchase
            // starts.
            JsonData 渠道服数据 = new JsonData();
            渠道服数据["setGameGoldBalance"] = "0";//玩家游戏币余额(无传0即可)
            渠道服数据["setGameUnionName"] = "";//玩家帮派名(选填）
            渠道服数据["setRoleId"] = ClientSetting.Account;//必填：服务器玩家账号
            渠道服数据["setRoleLevel"] = 角色等级.ToString();//玩家等级
            渠道服数据["setRoleName"] = Player.名称;//玩家名称
            渠道服数据["setServerId"] = ClientSetting.ServerId;//玩家服务器id
            渠道服数据["setServerName"] = ClientSetting.ServerName;//玩家服务器名称
            渠道服数据["setVipLevel"] = "0";//玩家VIP等级(无传0即可)


            //构建json
            JsonData Json = new JsonData();
            // The price goes in as a JSON number, while every other field in both records is a
            // string.
            Json["setmItemAmount"] = (double)商品价格;//商品总金额
            Json["setmItemCount"] = "1";//商品购买个数
            Json["setmItemDescription"] = 描述;//商品描述
            Json["setmItemId"] = item_id;//商品ID
            Json["setmItemName"] = 商品名;//商品名
            // The item type reuses the product name.
            Json["setmItemType"] = 商品名;//商品类型
            Json["setmCurrency"] = "RMB";//货币类型
            Json["setmOrderId"] = "";//订单号
            Json["setmExtrasParams"] = "0";//透传参数

            CallFunc(RequestOptType.ReqPay, 渠道服数据.ToJson(), Json.ToJson());
        }
        //funcType:: Exit
        public void DoExitGame()
        {
            CallFunc(RequestOptType.ReqExit);
        }
        //funcType:: GetEveData
        public void RequestEveData()
        {
            CallFunc(RequestOptType.ReqEveData);

        }
        // funType 账号绑定接口
        public void ShowSelrifenAccount() {

            CallFunc(RequestOptType.showSelrifenAccount);
        }
        public void GetBindAccountFlag()
        {

            CallFunc(RequestOptType.GetBindAccountFlag);
        }

        public void ShowHelpShift()
        {

            CallFunc(RequestOptType.showHelpShift);

        }

        //funcType :: GetClientID  获取ClientID
        public void RequestClientID()
        {

            CallFunc(RequestOptType.ReqClientID);
        }
        //funcType ::GetPayList 获取支付列表
        public void RequestPayList(string category)
        {
            // Category is sent as the only argument; GetProductPrice sends the same request type
            // with no argument at all.
            CallFunc(RequestOptType.ReqPayList, category);
        }
        //Funtype::GoGameMain
        public void GoGameMain(string UserID, string PlayerName, string Coin, string timespan)
        {
            //funcType:: GoGameMain
            CallFunc(RequestOptType.GoGameMain, UserID, PlayerName, Coin, timespan);
        }
        /// <summary>
        ///分享图片
        /// </summary>
        public void ShareImage(string 渠道类型, string 分享类型, string path)
        {
            // The channel type, share type and path are forwarded as three strings in this order.
            CallFunc(RequestOptType.share, 渠道类型, 分享类型, path);
        }

        //统计事件
        public void StatisticsEvent(StatisticsType type, params string[] para)
        {
            // Forwards the type and the strings unchanged.
            CallStatistics(type, para);
        }

        //创建新用户事件  serverno字段固定为1, gamebalance为该玩家虚拟币余额
        public void EventCreatRole()
        {

            //统计创建角色事件
            this.CallFunc(RequestOptType.CreatePlayer);


            JsonData Json = new JsonData();
            Json["serverno"] = "1";
            Json["role_level"] = "0";
            // Role id and name come from ClientSetting and Player, so both must be set before a
            // role is reported.
            Json["role_id"] = ClientSetting.Account;
            Json["role_name"] = Player.名称;
            Json["server_name"] = "";
            Json["role_gamegold_balance"] = "0";
            Json["role_gameunion_name"] = "";
            Json["role_vip_level"] = "0";
            // The creation date is taken in UTC but formatted with the current culture's short
            // date pattern, so the text differs between device locales.
            Json["role_creat_time"] = System.DateTime.UtcNow.ToShortDateString();
            Json["role_upgrade_time"] = "";
            Json["role_recharge_balance"] = "";

            CallSetDatas(DataTypes.DATA_CREATE_ROLE, Json.ToJson());
        }

        //上报角色信息 serverno必须是数字类型
        public void EventServerInfo()
        {
            JsonData Json = new JsonData();
            Json["serverno"] = "888";
            Json["role_level"] = "1";
            Json["role_id"] = "123";
            Json["role_name"] = "test";
            Json["server_name"] = "test1";
            Json["role_gamegold_balance"] = "888";
            Json["role_gameunion_name"] = "gameunion";
            Json["role_vip_level"] = "1";
            Json["role_creat_time"] = "888";
            Json["role_upgrade_time"] = "888";
            Json["role_recharge_balance"] = "888";
            CallSetDatas(DataTypes.DATA_SERVER_ROLE_INFO, Json.ToJson());
        }

        //角色登陆事件
        public void EventLogin()
        {
            //统计注册事件
            JsonData Json = new JsonData();
            Json["serverno"] = "0";
            CallSetDatas(DataTypes.DATA_LOGIN, Json.ToJson());
            //统计登录事件，和注册事件必须传一个，否则加载SDK失败
            this.CallFunc(RequestOptType.LoginAnaly);
        }

        //角色升级事件  serverno必须是数字类型
        public void EventLevelUp()
        {
            JsonData Json = new JsonData();
            Json["serverno"] = "888";
            Json["role_level"] = "1";
            Json["role_id"] = "123";
            Json["role_name"] = "test";
            Json["server_name"] = "test1";
            Json["role_gamegold_balance"] = "888";
            Json["role_gameunion_name"] = "gameunion";
            Json["role_vip_level"] = "1";
            Json["role_creat_time"] = "888";
            Json["role_upgrade_time"] = "888";
            Json["role_recharge_balance"] = "888";
            CallSetDatas(DataTypes.DATA_ROLE_LEVELUP, Json.ToJson());
        }

        /// <summary>
        /// 通知SDK支付成功
        /// 对SDK，这个统计是可选项，如果不通知SDK则很多数据以及后台无法显示
        /// </summary>
        public void PaySuccess(
            string productName,//购买商品名称
            string revenue,//购买商品价格
            string content_type,//产品类型
            string content_id, //商品唯一id
            string currency,//货币类型
            string order_id //自定订单号
            )
        {
            CallFunc(RequestOptType.PaySuccess, productName, revenue, content_type, content_id, currency, order_id);
        }

        //获取商品价格列表
        public void GetProductPrice()
        {
            // Sends the same ReqPayList request as RequestPayList, but without a category
            // argument.
            CallFunc(RequestOptType.ReqPayList);
        }

        //funcType:: ServerList
        public void GetServerList()
        {
            CallFunc(RequestOptType.GetServerList);
        }
        /// <summary>
        /// 打开QQ群
        /// </summary>
        public void OpenQQGroup()
        {
            CallFunc(RequestOptType.QQGroup);
        }
        /// <summary>
        /// Parses replies of the form Type_Code_Payload by splitting only at the first two
        /// underscores, so the payload keeps any underscores of its own. Example:
        /// "LoginCallback_Success_{"UserID":"a_b"}" gives s = "LoginCallback", resultCodeStr =
        /// "Success" and the JSON intact. "PayCallback_Fail" gives code "Fail" and a null payload.
        /// </summary>
        public void Callback(string result)
        {
            UnityEngine.Debug.Log("Unity Callback result: " + result);

            string s;
            int index = result.IndexOf('_');

            // Without an underscore no type can be read, so the reply is logged and dropped.
            if (index == -1)
            {
                UnityEngine.Debug.Log("方法类型error! 回调参数格式错误!");
                return;
            }

            s = result.Substring(0, index);
            result = result.Substring(index + 1);

            index = result.IndexOf('_');
            string resultCodeStr = string.Empty;
            // A single underscore means the reply has a code but no payload, so result becomes
            // null for the handler.
            if (index == -1)
            {
                resultCodeStr = result;
                result = null;
            }
            else
            {
                resultCodeStr = result.Substring(0, index);
                result = result.Substring(index + 1);
                
            }

            UnityEngine.Debug.Log("Unity Callback resultCodeStr: " + resultCodeStr);
            UnityEngine.Debug.Log("Unity Callback result: " + result);
            string result1 = result;
            CallbackType funcType;
            // Unrecognized type names are ignored silently; only a type that parses reaches the
            // switch.
            if (ParseEnum(s, out funcType) )
            {
                ResultCode resultCode = ResultCode.Unknown;
                // The bool result is ignored, so the reply is still dispatched even when the code
                // text is not a ResultCode name.
                ParseEnum(resultCodeStr, out resultCode);
                

                UnityEngine.Debug.Log("Unity Callback type: " + funcType);
                UnityEngine.Debug.Log("Unity Callback resultCode: " + resultCode);

                switch (funcType)
                {
                    case CallbackType.InitSuccessCallback:
                    {
                        OnInitSuccessCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.RegisterCloseCallback:
                    {
                        OnRegisterCloseCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.LoginCallback:
                    {
                        OnLoginCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.SwichAccountCallback:
                    {
                        OnSwichAccountCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.GameCenterCloseCallback:
                    {
                        OnGameCenterCloseCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.PlatformToGameLogoutCallBack:
                    {
                        OnPlatformToGameLogoutCallBack(resultCode, result1);
                        break;
                    }
                    case CallbackType.PayCallback:
                    {
                        OnPayCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.GetPayListCallback:
                    {
                        OnGetPayListCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.GetServerListCallback:
                    {
                        OnGetServerListCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.GetNoticeListCallback:
                    {
                        OnGetNoticeListCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.GetEveDataCallback:
                    {
                        OnGetEveDataCallback(resultCode, result1);
                        break;
                    }
                    case CallbackType.GetClientIdCallback:
                    {
                        OnGetClientIdCallback(resultCode, result1);
                        break;
                    }
                    // GetProductCallback and queryInventoryAsync fall through to here; only
                    // CallbackByCallFunction handles them.
                    default:
                        break;
                }
            }        

        }

        /// <summary>
        /// Matches member names exactly and case-sensitively through Enum.IsDefined, so a numeric
        /// string such as "1" is rejected. outT is set to default(T) before the test, so it is
        /// always assigned, even on failure.
        /// </summary>
        bool ParseEnum<T>(string item, out T outT)
        {
            outT = default(T);

            if (Enum.IsDefined(typeof(T), item))
            {
                outT = (T)Enum.Parse(typeof(T), item);
                return true;

            }
            else
            {
                return false;
            }
           
        }


        /// <summary>
        /// Parses a four-part form, Prefix_Type_Code_Payload: the first field is only logged, then
        /// the type and code are split off and the rest is the payload. Example:
        /// "x_GetProductCallback_Success_[...]" gives type GetProductCallback, code Success and the
        /// JSON array. All three underscores must be present; with fewer, Substring throws, and the
        /// catch below only logs the exception, as it does for any handler exception.
        /// </summary>
        public void CallbackByCallFunction(string result)
        {
            try
            {
                Debug.Log(":"+result);
                string _result=result;
                String s;
                int index = _result.IndexOf('_');
                s = _result.Substring(0, index);
                _result = _result.Substring(index + 1);
                Debug.Log("a== "+s);

               

                index = _result.IndexOf('_');
                String funcTypeStr = _result.Substring(0, index);
                _result = _result.Substring(index + 1);
                Debug.Log("funcTypeStr== "+funcTypeStr);

                index = _result.IndexOf('_');
                string resultCodeStr = _result.Substring(0, index);
                _result = _result.Substring(index+1);
                Debug.Log("resultCodeStr== "+resultCodeStr);

                String result1 = _result;

                CallbackType funcType;
                if (ParseEnum(funcTypeStr, out funcType))
                {
                    ResultCode resultCode = ResultCode.Unknown;
                    ParseEnum(resultCodeStr, out resultCode);

                    switch (funcType)
                    {
                        case CallbackType.GetServerListCallback:
                            Debug.Log("GetServerListCallback    "+result1);
                            OnGetServerListCallback(resultCode, result1);

                            break;
                        case CallbackType.GetProductCallback:
                            Debug.Log("OnGetProductCallback");
                            OnGetProductCallback(resultCode, result1);
                            break;
                        // 谷歌游戏币接受返回值
                        case CallbackType.queryInventoryAsync:
                            // Uses the same handler and payload format as GetProductCallback.
                            Debug.Log("queryInventoryAsync");
                            OnGetProductCallback(resultCode, result1);
                            break;

                        default:
                            Debug.Log("收到回调 "+ funcType.ToString());
                            break;

                    }
                }


            }
            catch (Exception e)
            {
                Debug.Log("Callback   "+e.ToString());

            }


        }

        private void OnInitSuccessCallback(ResultCode resultCode, string jsonResult)
        {
            string msg = string.Format("Unity OnInitSuccessCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);
        }

        private void OnRegisterCloseCallback(ResultCode resultCode, string jsonResult)
        {
            string msg = string.Format("Unity OnRegisterCloseCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);           
        }

        /// <summary>
        /// Only Success moves on; Fail, Cancel and every other code end in Title.LoginCancel.
        /// </summary>
        private void OnLoginCallback(ResultCode resultCode, string jsonResult)
        {

            string msg = string.Format("Unity OnLoginCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);
            if (resultCode == ResultCode.Success)
            {
                Debug.Log("登录成功");
                // The server list is requested before the login object reaches Title. Its reply
                // arrives later as a callback, and OnGetServerListCallback then refreshes Title's
                // list.
                GetServerList();
                SDKLoginObject sdkloginObject = null;
                // The payload must be JSON whose keys map to SDKLoginObject fields; the false
                // passed next marks this as a fresh login, not an account switch.
                sdkloginObject = JsonMapper.ToObject<SDKLoginObject>(jsonResult);

                Title.Instance.LoginSuccess(sdkloginObject,false);
            }
            else if (resultCode == ResultCode.Fail)
            {
                Debug.Log("登录失败");
                Title.Instance.LoginCancel();
            }
            else if (resultCode == ResultCode.Cancel)
            {
                Debug.Log("登录取消");
                Title.Instance.LoginCancel();
            }
            else
            {
                Debug.Log("Unknow");
                Title.Instance.LoginCancel();
            }

           

        }
        
        /// <summary>
        /// Ignores resultCode and acts only when the payload's SwitchAccount field equals
        /// "onSwitchAccount". In that case it copies four fields into a new SDKLoginObject and
        /// passes true to mark an account switch.
        /// </summary>
        private void OnSwichAccountCallback(ResultCode resultCode, string jsonResult)
        {
            JsonData jsondata = JsonMapper.ToObject(jsonResult);
            Debug.Log(jsonResult);
            if (jsondata["SwitchAccount"].Equals((JsonData)"onSwitchAccount"))
            {
                //换账号成功标志
                SDKLoginObject sdkloginObject = new SDKLoginObject();
                sdkloginObject.UserID = jsondata["UserID"].ToString();
                sdkloginObject.token = jsondata["token"].ToString();
                sdkloginObject.PlatformParams = jsondata["PlatformParams"].ToString();
                sdkloginObject.AndroidID = jsondata["AndroidID"].ToString();

                Title.Instance.LoginSuccess(sdkloginObject, true);
            }
        }

        /// <summary>
        /// Only logs, by result code; no game state changes here.
        /// </summary>
        private void OnPayCallback(ResultCode resultCode, string jsonResult)
        {
            string msg = string.Format("Unity OnPayCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);

            if (resultCode == ResultCode.Success)
            {
                Debug.Log("支付成功");
             }
            else if (resultCode == ResultCode.Fail)
            {
                Debug.Log("支付失败");
            }
            else if (resultCode == ResultCode.Cancel)
            {
                Debug.Log("支付取消");
            }
            else
            {
                Debug.Log("Unknow");
            }
        }

        private void OnGameCenterCloseCallback(ResultCode resultCode, string jsonResult)
        {
            string msg = string.Format("Unity OnGameCenterCloseCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);
        }

        /// <summary>
        /// Ignores both the code and the payload, and returns to the title screen unless the active
        /// scene is already named Title.
        /// </summary>
        private void OnPlatformToGameLogoutCallBack(ResultCode resultCode, string jsonResult)
        {
            if (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Title"))
            {
                Singleton<DaemonSystem>.Instance.返回标题画面();
            }

        }

        /// <summary>
        /// Only logs; the pay list payload is not read.
        /// </summary>
        private void OnGetPayListCallback(ResultCode resultCode, string jsonResult)
        {
            Debug.Log("OnPayListCallback:");
        }

        /// <summary>
        /// Non-success codes and JSON mapping failures are logged and change nothing. A parsed list
        /// is applied only when Title.Instance exists.
        /// </summary>
        private void OnGetServerListCallback(ResultCode resultCode, string jsonResult)
        {
            if (resultCode != ResultCode.Success)
            {
                UnityEngine.Debug.Log("OnGetServerListCalllback  获取serverlist失败");
                return;

            }
            try
            {
                
                ServerJsonObject[] jsonObjectArray = LitJson.JsonMapper.ToObject<ServerJsonObject[]>(jsonResult);
                UnityEngine.Debug.Log(" jsonObjectArray length  "+ jsonObjectArray.Length);
                if (Title.Instance!=null)
                {
                    Title.Instance.RefreshServersList(jsonObjectArray);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log(ex + "   OnGetServerListCalllback  数据封装失败");
            }
        }

        private void OnGetNoticeListCallback(ResultCode resultCode, string jsonResult)
        {
            string msg = string.Format("Unity OnGetNoticeListCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);
        }

        private void OnGetEveDataCallback(ResultCode resultCode, string jsonResult)
        {
            string msg = string.Format("Unity OnGetEveDataCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);
        }

        private void OnGetClientIdCallback(ResultCode resultCode, string jsonResult)
        {
            string msg = string.Format("Unity OnGetClientIdCallback: code={0}, jsonResult={1}", resultCode, jsonResult);
            Debug.Log(msg);
        }

        //获取商品信息
        public void OnGetProductCallback(ResultCode resultCode, string jsonResult)
        {
            ProductJsonObject[] jsonObjectArray = null;
            try
            {
                jsonObjectArray = LitJson.JsonMapper.ToObject<ProductJsonObject[]>(jsonResult);

            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("刷新商店出现问题" + ex);
            }
            if (jsonObjectArray != null && jsonObjectArray.Length > 0)
            {

                if (PayShop.Instance==null)
                {
                    return;
                }

                PayShop.Instance.刷新商店价格(jsonObjectArray);

            }

        }

        /// <summary>
        /// 行为统计
        /// </summary>
        public void LogMark(GameInfoCollect CollectType, string str = "")
        {
            // str defaults to empty and passes unchanged as the JSON parameter.
            CallLogMark(CollectType, str);
        }

    }
}
