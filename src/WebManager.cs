/*
 * Bridges the Unity web player and the hosting page's JavaScript. Outgoing requests go through
 * Application.ExternalCall. The public UN_ methods each take one delimited string, fill the static
 * session fields or trigger network actions. Update sends the auth, server IP and resource IP
 * requests once in the web player, and outside it marks web init as done right away.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;

public class WebManager : MonoBehaviour {

	public static WebManager instance;
	public static string myopenid;
	public static string myopenkey;
	public static string pf = "qzone"; 
	public static string pfkey;
	public static string invkey;
	public static string itime;
	public static string iopenid;
	public static string source;
	public static string app_custom;
	public static string serverip;
	
	public static bool isGetTicket = false; //是否已经获取到ticket
	public static bool isWebInitOK = false; //是否web初始化完成
	bool isReqTicket =true;//请求ticket

	private static uint mgiftID;
	
	void Awake()
	{
		instance = this;
	}
		
	void Start()
	{
		// Keeps Update and the handlers running while the page is unfocused.
		Application.runInBackground = true;
	}
		
	void Update()
	{
		if (Application.isWebPlayer)
		{
			if(!isWebInitOK)
			{

				if (isReqTicket)
				{
					// Cleared before sending, so the three requests go out only once per
					// component.
					isReqTicket = false;
					Web_SendMessage("Web_GetUserAuthID", string.Empty);
					Web_SendMessage("Web_ServerIP",  string.Empty);
					Web_SendMessage("Web_ResourcesIP",  string.Empty);
				}
			
			}
		}
		else
		{
			isWebInitOK = true;
		}
	}

	public static void Web_SendMessage(string funName, params object[] argv)
	{
		// Only names starting with Web_ are forwarded; a name shorter than four characters makes
		// Substring throw.
		if(funName.Substring(0, 4) == "Web_")
		{
			Application.ExternalCall(funName, argv);
		}
	}
	
	public static void Web_Brag(string Msg, string Image)
	{
		// Brag and Pk are sent only on the qzone platform, with their arguments joined by '|' into
		// one string.
		if(pf == "qzone")
		{
			string p = Msg + "|" + Image;
			Fusion_Call("Web_Brag", p);
		}
	}
	
	public static void Web_Pk(string Msg, string OpenID, string Image, string sRace)
	{
		if(pf == "qzone")
		{
			string p = Msg + "|" + OpenID + "|" + Image+"|"+sRace;
			Fusion_Call("Web_Pk", p);
		}
	}
	
	public static void Web_Gift(uint giftID, int num)
	{
		mgiftID = giftID;
		string name = CRConfigManager.cfg_item[giftID].name;
		string p = name + "|" +giftID+"|" + num;
		Fusion_Call("Web_Gift", p);
	}
	
	//fusion api call
	public static void Fusion_Call(string ApiName, string param)
	{
		Application.ExternalCall(ApiName, param);
	}

	public void UN_UserAuthID(string argv)
	{
		// Expects at least nine '|'-separated fields in the order assigned below; Split returns at
		// least one element, so fewer fields throw IndexOutOfRangeException.
		string[] str = argv.Split('|');
		if(str.Length > 0)
		{
			myopenid = str[0];
			myopenkey = str[1];
			pf = str[2];
			pfkey = str[3];
			invkey = str[4];
			itime = str[5];
			iopenid = str[6];
			source = str[7];
			app_custom = str[8];
			isGetTicket = true;

			if (Application.isWebPlayer)
			{
                NetworkMgr.instance.Connect_Gate(myopenid, myopenkey);
			}
		}
	}

	public void UN_Friend(string argv)
	{
		uint i = uint.Parse(argv);
		NetworkMgr.m_pSend.SEND_CG_REQ_INVITE_FRIEND_NUM(i);
	}
	
	public void UN_Gift(string argv)
	{
		string[] str = argv.Split(',');
		List<uint> uids = new List<uint>();
		for(int i = 0; i < str.Length; i++)
		{
			uids.Add(uint.Parse(str[i]));
		}
	}
	
	public void UN_Brag(string argv)
	{
		NetworkMgr.m_pSend.Send(MsgId.ID_ShareStory);
	}
	
	public void UN_MoneyChange(string argv)
	{
		NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(MsgId.ID_MsgMoneyChange);
	}
	
	public void UN_BuyOver(string argv)
	{
		UI_carUILoading.instance.Show(false);
	}
	
	public void UN_ServerIP(string argv)
	{
		string[] str = argv.Split('|');
		if(str.Length >0)
		{
			for(int i= 0; i < str.Length;i++)
			{
				Debug.Log(str[i]);
			}
		}
		// Field 0 is the server id, field 1 the address and field 2 the port; a fifth field turns
		// on TGW mode and uses that value as the gate.
		int port = int.Parse(str[2]);
		if(str.Length>4)
		{
			NetworkMgr.m_bUseTGW=true;
			NetworkMgr.tgwGate = str[4];
		}
		serverip=str[1];
		NetworkMgr.instance.ServerID = uint.Parse(str[0]);
	}
	
	public void UN_ResourcesIP(string argv)
	{
		CRDownLoadManager.assetServerPath = argv;
	}
}
