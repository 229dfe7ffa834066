/*
 * Drives the pre-game screen: a login form, a server picker, a progress bar, and check and version
 * panels. ShowType hides every panel and then shows at most one. Awake finds the child objects by
 * path and hides them all, so nothing appears until ShowType or Show is called. OnButtonClick
 * handles all buttons: login passes the typed credentials to NetworkMgr, a server row sets
 * lastSerID, and the game button connects to that server. The picker reads recently used server
 * ids from the CRPlayerPrefs key "serverid", and SaveServer writes them back with the current
 * server last.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_carLogin : MonoBehaviour{
	public static UI_carLogin instance;
	public GameObject objLogin;
	public UIInput userName;
	public UIInput passWord;
	
	public GameObject objServer;
	private GameObject objServerList;
	private GameObject template;
	private UIGrid uiGrid;
	private GameObject objBase;
	private UIInput serverID;
	private UILabel lastServerName;
	
	private GameObject objLoading;
	private UILabel ProgressNum;
	private UISlider sldPro;
	private UISprite icoMoveLight;

	private GameObject objCheck;
	private GameObject objLoadVersion;

	private UILabel labVer;

	/// <summary>
	/// Id of the selected server. It is used by the game button, the base panel label and
	/// SaveServer.
	/// </summary>
	private uint lastSerID;
	/// <summary>
	/// Total download count captured when the type 3 panel opens. SetProNum measures progress
	/// against it.
	/// </summary>
	private int allDNum;

	private bool isCheckGameConnected = false;
	/// <summary>
	/// Server ids loaded from the "serverid" preference, oldest first. CreateModel highlights these
	/// rows.
	/// </summary>
	private List<uint> checkIsLogin = new List<uint>();
	private void Awake(){
		instance = this;
		objLogin = transform.Find("objLogin").gameObject;
		userName = transform.Find("objLogin/objUname/Input").GetComponent<UIInput>();
		passWord = transform.Find("objLogin/objPass/Input").GetComponent<UIInput>();

		objServer = transform.Find("objServer").gameObject;
		objServerList = objServer.transform.Find("objServerList").gameObject;
		template = objServerList.transform.Find("objList/serverBase").gameObject;
		// Places the template row at y 10000. CreateModel clones it into the grid for each server.
		template.transform.localPosition = new Vector3(0f, 10000f, 0f);
		uiGrid = objServerList.transform.Find("objList/UIScrollView/UIGrid").GetComponent<UIGrid>();
		objBase = objServer.transform.Find("objBase").gameObject;
		lastServerName = objBase.transform.Find("serverName").GetComponent<UILabel>();

		objLoading = transform.Find("objLoading").gameObject;
		ProgressNum = objLoading.transform.Find("ProgressNum").GetComponent<UILabel>();
		sldPro = objLoading.transform.Find("Slider").GetComponent<UISlider>();
		icoMoveLight = objLoading.transform.Find("MoveLight").GetComponent<UISprite>();

		objCheck = transform.Find("objCheck").gameObject;
		objLoadVersion = transform.Find("objLoadVersion").gameObject;
		labVer = transform.Find("labVer").GetComponent<UILabel>();

		InitShow();
	}
	void InitShow(){
		objLogin.SetActive(false);
		objServer.SetActive(false);
		objLoading.SetActive(false);
		objCheck.SetActive(false);
		objLoadVersion.SetActive(false);
	}
	public void SetVer(string ver)
	{
		labVer.text = ver;
	}
	/// <summary>
	/// Types 1 to 6 select a single panel. Any other value, such as the 0 from Show(false), leaves
	/// every panel hidden because InitShow runs first.
	/// </summary>
	public void ShowType(int type)
	{
		InitShow();
		if(type == 1){
			objLogin.SetActive(true);
		}else if(type == 2){
			objServer.SetActive(true);
			ShowServer();
		}else if(type ==3){
			objLoading.SetActive(true);
			// Stores the total before the first SetProNum call, so the first display reads (0%).
			allDNum = CheckVersion.allDownLoadNum;
			SetProNum(allDNum);
		}else if(type ==4){
			objCheck.SetActive(true);
		}else if(type ==5){
			objLoading.SetActive(true);
			SetProVer(0);
		}else if(type ==6){
			objLoadVersion.SetActive(true);
		}
	}

	public void OnButtonClick(GameObject go){
		string name = go.name;
		if(name == "btnLogin"){
			userName.SaveValue();
			passWord.SaveValue();
			NetworkMgr.instance.Connect_Gate(userName.value, passWord.value);
		}else if(name.StartsWith("server")){
			// Row names come from CreateModel as "server" plus the id, so "server12" yields 12.
			uint sid = uint.Parse(name.Replace("server", string.Empty));
			lastSerID = sid;
			objServerList.SetActive(false);
			SetServerBase();
		}else if(name == "btnChange"){
			objBase.SetActive(false);
			objServerList.SetActive(true);
		}else if(name == "btnGame"){
			// On Android with an SDK enabled, the SDK's login check must pass first. Otherwise the
			// click does nothing.
			if(Application.platform == RuntimePlatform.Android && CRGameStart.instance.useAnySDK){
				if(anysdk.AnySDKUser.checkLogin() == false)return;
			}else if(Application.platform == RuntimePlatform.Android && CRGameStart.instance.useQQSDK){
				if(CRGameStart.instance.checkLogin(1) == false)return;
			}
			NetworkMgr.instance.Connect_Game(lastSerID);
		}else if(name == "btnReturn"){
			objServerList.SetActive(false);
			objBase.SetActive(true);
		}
	}

	/// <summary>
	/// Moves lastSerID to the end of the stored list and saves the list comma-separated. For
	/// example, [3,7,5] with 7 selected becomes "3,5,7". With an empty list, only lastSerID is
	/// saved.
	/// </summary>
	public void SaveServer(){
		string save_key_store = string.Empty;
		if(checkIsLogin.Count == 0){
			save_key_store = lastSerID.ToString();
		}else{
			if(checkIsLogin.Contains(lastSerID))checkIsLogin.Remove(lastSerID);
			checkIsLogin.Add(lastSerID);
			save_key_store += checkIsLogin[0];
			for(int i = 1;i<checkIsLogin.Count;i++){
				save_key_store += ","+checkIsLogin[i];
			}
		}
		CRPlayerPrefs.instance.Save("serverid", save_key_store);
	}

	public void Show(bool flag){
		
		if(flag){
			ShowType(1);
		}else{
			ShowType(0);
		}
	}

	public void ShowServer(){
		Debuger.Log("server num:"+NetworkMgr.instance.allServers.Count);
		if(NetworkMgr.instance.allServers.Count != 0){
			// An empty value means nothing has been saved yet, so the newest server is
			// preselected.
			string keyValue = CRPlayerPrefs.instance.GetKeyWith("serverid");
			if(keyValue == string.Empty){
				lastSerID = NetworkMgr.instance.newestServer.Sid;
			}else{
				string[] nums = keyValue.Split(',');
				for(int i = 0;i < nums.Length;i++){
					uint tid = uint.Parse(nums[i]);
					checkIsLogin.Add(tid);
				}
				// The last id is the most recent, as written by SaveServer. If that server is not
				// in allServers, the newest server is used instead.
				lastSerID = uint.Parse(nums[nums.Length-1]);
				if(GetSerName(lastSerID) == string.Empty){
					lastSerID = NetworkMgr.instance.newestServer.Sid;
				}
				// Makes the remembered server the newestServer when it exists in allServers.
				if(NetworkMgr.instance.allServers.ContainsKey(lastSerID)){
					NetworkMgr.instance.newestServer = NetworkMgr.instance.allServers[lastSerID];
				}
			}
		}
		CreateModel();
		SetServerBase();
	}

	/// <summary>
	/// Returns an empty string for an unknown id. ShowServer relies on this to detect stale saved
	/// ids.
	/// </summary>
	public string GetSerName(uint id){
		if(NetworkMgr.instance.allServers.ContainsKey(id))
		{
			return NetworkMgr.instance.allServers[id].Sname;
		}
		return string.Empty;
	}

	public void SetServerBase(){
		objBase.SetActive(true);
		objServerList.SetActive(false);
		lastServerName.text = GetSerName(lastSerID);
	}

	public void ClearAllModel(){
		foreach(Transform t in uiGrid.gameObject.GetComponentInChildren<Transform>()){
			Destroy(t.gameObject);
		}
	}

	/// <summary>
	/// Adds one grid row per server in allServers. Servers already in checkIsLogin get a gold label
	/// and the loginEverIco marker, and all others get a black label.
	/// </summary>
	public void CreateModel(){
		foreach(Msg.ServerInfo info in NetworkMgr.instance.allServers.Values){
			GameObject go = NGUITools.AddChild(uiGrid.gameObject,template);
			go.collider.enabled = true;
			go.layer = template.layer;
			uint sid = info.Sid;
			go.name = "server"+sid;
			go.transform.Find("Label").GetComponent<UILabel>().text = info.Sname;
			if(checkIsLogin.Contains(sid)){
				go.transform.Find("Label").GetComponent<UILabel>().color = new Color(1.0f,0.78f,0.43f);
				go.transform.Find("loginEverIco").gameObject.SetActive(true);
			}else{
				go.transform.Find("Label").GetComponent<UILabel>().color = new Color(0,0,0);
				go.transform.Find("loginEverIco").gameObject.SetActive(false);
			}
		}
		uiGrid.Reposition();
	}
	
	public void SetProVer(float pro)
	{
		// Example: pro 0.5 shows "(50%)". The panels hide only when pro equals exactly 1.
		ProgressNum.text = "("+pro*100+"%)";
		SetPro(pro);
		if(pro == 1){
			InitShow();
		}
	}

	/// <summary>
	/// wantNum is the number of downloads still remaining. Example: allDNum 8 and wantNum 2 give
	/// (8-2)/8 = 0.75, rounded to two places and shown as "(75%)". The panels hide when wantNum
	/// reaches 1.
	/// </summary>
	public void SetProNum(int wantNum){
		int overNum = allDNum - wantNum;
		double showPro = Math.Round((float)overNum/(float)allDNum, 2)*100;
		ProgressNum.text = "("+showPro+"%)";
		if(wantNum == 1){
			InitShow();
		}
	}
	public void SetPro(float wantNum){
		sldPro.value = wantNum;
	}
}
