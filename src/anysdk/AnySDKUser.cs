/*
 * Bridges a Unity scene object to the Android Java class PluginXUser. Awake stores the single
 * instance, which each static wrapper reaches through instance(), and registers that object to
 * receive the public onUser callbacks. A login starts in the static login, which sets
 * CRGameStart.isLogining. The login callbacks then clear that flag, and on success they set
 * isLogined and pass the result string to CRGameStart.instance.startLogin. exit and
 * submitLoginGameRole act only on Android with useAnySDK on and one fixed channel id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace anysdk 
{
	/**
	 * Do not modify this file!
	 * It's the bridge file of PluginX Unity adapter, not a sample file.
	 */
	public class AnySDKUser : AnySDKProtocol {
		
		/// <summary>
		/// Set in Awake; every static wrapper reaches the object through this field, so Awake must
		/// have run before any of them is called.
		/// </summary>
		private static AnySDKUser _instance;
		
		/// <summary>
		/// Handle to com.anysdk.framework.unity.PluginXUser, created on first need by
		/// checkAndCreatePluginXUserAndroidClass and reused afterwards.
		/// </summary>
		private AndroidJavaClass mAndroidJavaClass; 
		
		private static AnySDKUser instance() {
			return _instance;
		}
		
		/// <summary>
		/// The instance is stored before registering because registerPluginXActionCallback goes
		/// through instance(); DontDestroyOnLoad keeps this callback receiver alive across scene
		/// loads.
		/// </summary>
		void Awake()
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
			registerPluginXActionCallback(this);
			
		}
		
		

		
		/// <summary>
		/// Undoes the callback registration made in Awake.
		/// </summary>
		void onDestory()
		{
			unRegisterPluginXActionCallback(this);
		}
		
		#region PluginX AP
		
        /// <summary>
        /// Returns true only when the channel's exit was invoked: on Android, with useAnySDK on,
        /// the channel id equal to the value checked here and exit supported. Every other case
        /// returns false and leaves exit to the caller.
        /// </summary>
        public static bool exit(){
			if(Application.platform == RuntimePlatform.Android&&CRGameStart.instance.useAnySDK)
			{
			if(AnySDK.getChannelId()!="000255"){return false;}
			if(isSupportFunction("exit")){
				callFunction("exit");
				return true;
			}
			}
			return false;
        }
		
		/// <summary>
		/// Uses the same platform, flag and channel checks as exit, then sends the current role and
		/// newest server with dataType "1" and ext "login". Player data and newestServer must
		/// already be set, and numeric ids are sent as strings.
		/// </summary>
		public static void submitLoginGameRole()
		{
			if(Application.platform == RuntimePlatform.Android&&CRGameStart.instance.useAnySDK)
			{
			if(AnySDK.getChannelId()!="000255"){return;}
			if(isSupportFunction("submitLoginGameRole"))
			{
				Dictionary<string, string> data = new Dictionary<string, string>();
				data["roleId"] = CRPlayerManager.mPlayerData.Cid.ToString();
				data["roleName"] = CRPlayerManager.mPlayerData.Nickname;
				data["roleLevel"] = CRPlayerManager.mPlayerData.Lv.ToString();
				data["zoneId"] = NetworkMgr.instance.newestServer.Sid.ToString();
				data["zoneName"] = NetworkMgr.instance.newestServer.Sname;
				data["dataType"] = "1";
				data["ext"] = "login";
				callFunction("submitLoginGameRole",data);
				Debuger.LogError("submitLoginGameRole="+CRPlayerManager.mPlayerData.Nickname);
			}
			}
		}
		
		/// <summary>
		/// While a login is in flight it returns false without starting another, so repeated calls
		/// don't stack logins. When neither flag is set it starts a login, resets the pay status
		/// and returns false, so the caller must wait for onUserLoginSuccess.
		/// </summary>
		public static bool checkLogin(){
			if(CRGameStart.isLogining){return false;}
			if(CRGameStart.isLogined){return true;}
			login();
			AnySDKIAP.resetPayStatus();
			return false;
        }
		// Here are the interfaces that PluginX AP declared.
		public void onUserPluginXInitSuccess (string msg) {
			// The toolbar is shown at top right once init succeeds; isInitOk is set last.
			showToolBar(AnySDKToolBarPlaceEnum.kToolBarTopRight);
            
			Debuger.LogError("初始化成功的回调=="+msg);
			Debuger.LogError("getChannelId:"+AnySDK.getChannelId());
			AnySDK.isInitOk=true;
		}
		
		public void onUserPluginXInitFailed (string msg) {
			Debuger.LogError("初始化失败=="+msg);
			// The current Unity activity is fetched so it can be passed as the first argument to
			// ShowTip on the class named by CRGameStart.UnityCall.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
     
      		AndroidJavaClass cls = new AndroidJavaClass(CRGameStart.UnityCall);
      		cls.CallStatic("ShowTip",jo,"初始化失败");
		}
		
		public static void login(){
			// isLogining is set before calling into Java so that a checkLogin made during the
			// login returns false; isLogined is cleared so a relogin counts as logged out until
			// success arrives.
			CRGameStart.isLogining=true;
			CRGameStart.isLogined = false;
			instance().showToolBar(AnySDKToolBarPlaceEnum.kToolBarTopRight);
            instance()._login();
			Debuger.LogError("登录==");
		}
		/**
   * 登录成功后返回的json结果，包括当前渠道的userID和token等。
   * 将该结果发送给游戏服务器，服务器根据该结果到对应渠道验证用户是否合法性。
   */
		public void onUserLoginSuccess (string msg) {
			Debuger.LogError("登录成功的回调=="+msg);
			// Both flags change before startLogin so that code run from it already sees the
			// logged-in state.
			CRGameStart.isLogining=false;
			CRGameStart.isLogined = true;
			
			CRGameStart.instance.startLogin(msg);
		}
		/**
   * 由于网络原因，无法连接到服务器。
   */
		public void onUserLoginNetworkError (string msg) {
			// Each failure callback only clears isLogining and leaves isLogined false, so the next
			// checkLogin starts a fresh login.
			CRGameStart.isLogining=false;
			Debuger.LogError("无法访问网络的回调=="+msg);
		}
		/**
   *插件SDK尚未关联服务器。
   */
		public void onUserLoginNoNeed (string msg) {
			CRGameStart.isLogining=false;
			Debuger.LogError("登录失败，无需再次登录等回调=="+msg);
		}
		/**
   * 由于该渠道SDK的原因登录失败。
   */
		public void onUserLoginFailed (string msg) {
			CRGameStart.isLogining=false;
			Debuger.LogError("登录失败的回调=="+msg);
		}
		/**
   * 用户主动取消登录。
   */
		public void onUserLoginCancel (string msg) {
			CRGameStart.isLogining=false;
			Debuger.LogError("用户取消登录的回调=="+msg);
		}
		
		/// <summary>
		/// pid and money become decimal strings, so pid 3 and money 60 give Product_Id "3" and
		/// Product_Price "60". The count is fixed at "1", and role and server fields come from the
		/// current player data and newest server. Unlike exit, no platform or channel check is made
		/// here.
		/// </summary>
		public static void payForProduct(uint pid, uint money) {
			Dictionary<string, string> productInfo = new Dictionary<string,string>(); 
			
			string serverId = NetworkMgr.instance.newestServer.Sid.ToString();
			string roleId = CRPlayerManager.mPlayerData.Cid.ToString();
			string roleName = CRPlayerManager.mPlayerData.Nickname;
			string roleLevel = CRPlayerManager.mPlayerData.Lv.ToString();
			string roleBalance = CRPlayerManager.mPlayerData.Gold.ToString();
					
			productInfo ["Product_Price"] = money.ToString();		//支付金额。
                    productInfo ["Product_Id"] = pid.ToString();			//支付物品的 ID。（购买道具的话传 0）
                    productInfo ["Product_Name"] = "金币";	//支付物品的名称。
                    productInfo ["Server_Id"] = serverId;					//区服 ID。
                    productInfo ["Product_Count"] = "1";						//支付物品的数量（1）。
                    productInfo ["Role_Id"] = roleId;			//角色 ID。
                    productInfo ["Role_Name"] = roleName;					//角色名称。
                    productInfo ["Role_Grade"] = roleLevel;				//角色等级。
                    productInfo ["Role_Balance"] = roleBalance;				//充值前角色持有的元宝数量，无法获取传 0。
					AnySDKIAP.payForProduct (productInfo);
		}
		
		/// <summary>
		/// The position goes across as its int value inside an ArrayList, and nothing happens when
		/// the channel lacks showToolBar.
		/// </summary>
		private void showToolBar(AnySDKToolBarPlaceEnum align) {
            
            if (isSupportFunction("showToolBar")) {
                ArrayList paramList = new ArrayList();
                paramList.Add((int)align);
                
                callFunction("showToolBar", paramList);
            }
        }
        
        private void hideToolBar() {
            if (isSupportFunction("hideToolBar")) {
				callFunction("hideToolBar");
            }
        }

		public void onUserLogoutSuccess (string msg) {
			Debuger.LogError("用户注销成功的回调=="+msg);
			// A successful logout quits the application.
			Application.Quit();
		}
		   
		public void onUserLogoutFailed (string msg) {
			Debuger.LogError("用户注销失败的回调=="+msg);
        }
        
        public void onUserPlatformEnter (string msg) {
           Debuger.LogError("用户进入平台的回调=="+msg);
        }
        
        public void onUserPlatformBack (string msg) {
            Debuger.LogError("用户从平台返回的回调=="+msg);
        }
        
        public void onUserPausePage (string msg) {
           Debuger.LogError("暂停页面的回调=="+msg);
        }
        
        public void onUserExitPage (string msg) {
           Debuger.LogError("页面退出的回调=="+msg);
		   // Leaving the exit page also quits the application.
		   Application.Quit();
        }
        
        public void onUserAntiAddictionQuery (string msg) {
           Debuger.LogError("防沉迷查询的回调=="+msg);
        }
        
        public void onUserRealnameRegister (string msg) {
           Debuger.LogError("实名注册的回调=="+msg);
        }
        
        public void onUserAccountSwitchSuccess (string msg) {
           Debuger.LogError("账号切换成功的回调=="+msg);
        }
        
        public void onUserAccountSwitchFail (string msg) {
           Debuger.LogError("账号切换失败的回调=="+msg);
        }
        
        public void onUserActionResult (string result) {
            Debuger.LogError("未确定的通知会派发到这个接口=="+result);
        }
        
        #endregion
		
		#region PluginX private
		
        /// <summary>
        /// Supplies the PluginXUser class to the base class, creating it on the first request.
        /// </summary>
        protected override AndroidJavaClass getAndroidJavaClass() {
			checkAndCreatePluginXUserAndroidClass();
            return mAndroidJavaClass;
        }

		#endregion
		
		#region PluginX Public
		
		/// <summary>
		/// Each wrapper in this region forwards to the matching underscore method on the instance
		/// returned by instance().
		/// </summary>
		public static string getPluginName() {
			return instance()._getPluginName();
		}
		
		public static string getPluginVersion() {
			return instance()._getPluginVersion();
		}
		
		public static string getSDKVersion() {
			return instance()._getSDKVersion();
		}
		
		public static void setDebugMode(bool bDebug) {
            instance()._setDebugMode(bDebug);
		}

		public static bool isSupportFunction(string functionName) {
			return instance()._isSupportFunction(functionName);
		}
		
		public static void callFunction(string functionName) {
			instance()._callFunction(functionName);
		}
		
		public static void callFunction(string functionName, ArrayList paramList) {
			instance()._callFunction(functionName, paramList);
		}
		
		public static void callFunction(string functionName, Dictionary<string, string> datas) {
			instance()._callFunction(functionName, datas);
		}
		
		private static void registerPluginXActionCallback(MonoBehaviour callback) {
			instance()._registerPluginXActionCallback(callback);
		}
		
		private static void unRegisterPluginXActionCallback(MonoBehaviour callback) {
			instance()._unRegisterPluginXActionCallback(callback);
		}
		#endregion
		
		#region PluginX Native Interface
		
		
		/// <summary>
		/// Makes sure the Java class exists, then calls its static login; the outcome arrives later
		/// through the onUserLogin callbacks.
		/// </summary>
		private void _login() {

			checkAndCreatePluginXUserAndroidClass();
			
			mAndroidJavaClass.CallStatic("login");
			
			
			
		}
		

		#endregion
		
		#region PluginX Private Methods
		
		/// <summary>
		/// Creates the class only while the field is null, so repeated calls reuse one handle.
		/// </summary>
		private void checkAndCreatePluginXUserAndroidClass() {
			if (null == mAndroidJavaClass) {
				
				mAndroidJavaClass = new AndroidJavaClass("com.anysdk.framework.unity.PluginXUser");
			}
			
		}
		#endregion
		
		
	}
}
