/*
 * Drives login over the static MCSocket: Connect_Gate opens the gate link, GateConnected sends the
 * login request, and AnsNetWork keeps the token, records the server list and closes the gate
 * socket; sock.Proc in Update feeds AnsNetWork. Connect_Game then opens a server from allServers,
 * and the first connected Update sends the enter-game request. Update steps _conState each frame,
 * while socket callbacks on worker threads and MCSocket.CloseSocket also write it.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;

using UnityEngine;
using VALDENOR.Car;

public class NetworkMgr : MonoBehaviour
{
    public uint ServerID;
    public uint Cid;

	public string OpenID = "YOUR_OPEN_ID";
    public string OpenKey = "YOUR_OPEN_KEY";
    public string tgwaddr = string.Empty;
    public Msg.ServerInfo newestServer;

    public string GateIP;
    public int GatePort;
    public string Game_Domain;
    public int Game_Port;
    /// <summary>
    /// Set from the login answer and sent back with the enter-game request.
    /// </summary>
    public byte[] token =new byte[16];
    public static MCSocket sock = new MCSocket();
    public static CyleTra.MCSendHandler m_pSend = new CyleTra.MCSendHandler();

	private ServerType _curConnType = ServerType.Server_Gate;
	private SockState _conState = SockState.e_none;

    public static bool m_bUseTGW = false;
    public static bool m_IsConnectGameServer = false;
    public static string tgwGate = string.Empty;
    public static string tgwGame = string.Empty;
    /// <summary>
    /// Keyed by Sid; a repeated Sid replaces the earlier entry.
    /// </summary>
    public  Dictionary<UInt32, Msg.ServerInfo> allServers = new Dictionary<uint, Msg.ServerInfo>();
	public enum ServerType
	{
		Server_Gate,
		Server_Game
	}
	public enum SockState
	{
		e_none,
		e_connecting,
		e_connected,
		e_disconnect
	}

	static NetworkMgr _instance = null;

	/// <summary>
	/// Each Awake adds its AnsNetWork to the shared handler list, which OnDestroy takes out again,
	/// and closes any socket left open.
	/// </summary>
	void Awake()
	{
		AddDelegatePacketProc( new PacketProc(AnsNetWork));
		sock.Reset();
		_instance = this;
	}

	void OnDestroy()
	{
		// A new PacketProc for the same instance and method compares equal, so this removes the
		// one Awake added.
		DelDelegatePacketProc( new PacketProc(AnsNetWork));
	}
	
	public static NetworkMgr instance
	{
		get{
			return _instance;
		} 
	}

	public void SetConState(SockState state)
	{
		Debuger.Log("SetconState :"+_conState+"--->"+state);
		_conState = state;
	}
	public SockState getConState()
	{
		return _conState;
	}

	float m_time=0;
	/// <summary>
	/// Returns false while a connect is pending; otherwise it returns the result of
	/// MCSocket.Connect, which only says the attempt was started. The credentials are kept for
	/// Reconnect.
	/// </summary>
	public bool Connect_Gate(string username,string password)
	{
		Debuger.Log("Gate Connecting..."+GateIP+":"+GatePort);
		if(isConnecting)
			return false;

		OpenID = username;
		OpenKey = password;
		_curConnType = ServerType.Server_Gate;
		_conState = SockState.e_connecting;
		UI_Connect.instance.ShowType(1);

		isConnecting=true;
		ConnectTime=Time.realtimeSinceStartup+ConnectOverTime;
		return sock.Connect(GateIP,GatePort,new AsyncCallback(GateConnected),true);
	}
	/// <summary>
	/// With 5, a connect begun at 12.0 s real time is dropped once Update sees more than 17.0 s.
	/// </summary>
	float ConnectOverTime=5;
	float ConnectTime ;
	
	bool isReConncet;
	float reConnectTime;
	float reConnectOverTime=5;
	
	/// <summary>
	/// Not MCSocket.isConnecting: this one blocks new Connect_* calls and tells Update to run the
	/// one-time steps after connecting.
	/// </summary>
	bool isConnecting;
	/// <summary>
	/// This runs on the socket's callback thread, not on the Unity main thread. EndConnect throws
	/// if the connect failed, so isConnecting is cleared before it.
	/// </summary>
	public void GateConnected(IAsyncResult iar)
	{
		Debuger.Log ("Gate Connected ....");

		Socket sock = (Socket) iar.AsyncState;
		NetworkMgr.sock.isConnecting=false;
		sock.EndConnect(iar);
		if(sock.Connected)
		{
			_conState = SockState.e_connected;
			sock.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReuseAddress,true);
			Debuger.Log("Gate :"+sock.Connected+":"+sock.Blocking);
			sock.Blocking=false;
			
			Debuger.Log("connected to gate,now send account message");
			// Sent before BeginRecv, which keeps this thread in the blocking receive loop until
			// the connection ends; the logs below appear only then.
			m_pSend.SEND_CG_REQ_LOGIN(OpenID,OpenKey);
			Debuger.Log ("Gate Connected ...."+NetworkMgr.sock);
			NetworkMgr.sock.BeginRecv();
			
			Debuger.Log ("Gate Connected ....");
		}
		else
			_conState = SockState.e_disconnect;
	}
	
	public bool Connect_Game(uint sID)
	{
		if( !allServers.ContainsKey(sID))
		{
			Debuger.LogError("can not find serverID="+sID);
			return false;
		}
		if(isConnecting)
		{
			Debuger.Log("Game Connecting...");
			
			return false;
		}

		UI_Connect.instance.ShowType(1);
		_curConnType = ServerType.Server_Game;
		_conState = SockState.e_connecting;
		isConnecting=true;
			ConnectTime=Time.realtimeSinceStartup+ConnectOverTime;
	
		Game_Port = 0;
		Game_Domain = allServers[sID].Ip;
		Game_Port = (int)allServers[sID].Port;
		ServerID = sID;
		// Closes whichever socket the last Connect chose, normally the gate socket, before the
		// game socket opens with isGate false.
		sock.Reset();
		return sock.Connect(Game_Domain,Game_Port,new AsyncCallback(GameConnected),false);
	}
	
	public void GameConnected(IAsyncResult iar)
	{
        NetworkMgr.sock.isConnecting = false;
		Socket sock = NetworkMgr.sock.GetSocket();
		if(sock.Connected)
		{
			_conState = SockState.e_connected;
			
			Debuger.Log("connected to game,now send token");
			
			m_IsConnectGameServer=true;
            NetworkMgr.sock.BeginRecv();
		}
		else
			_conState = SockState.e_disconnect;
	
	}


	/// <summary>
	/// Clears the pending flag so Connect_* does not refuse, then retries the last server type; if
	/// the attempt cannot start, retrying stops.
	/// </summary>
	public void Reconnect()
	{
				Debuger.Log("Reconnect");
		sock.Reset();
		isConnecting=false;
		bool res = false;
		if(_curConnType == ServerType.Server_Gate)
		{
			res = Connect_Gate(OpenID,OpenKey);
		}else if (_curConnType == ServerType.Server_Game)
		{
			res = Connect_Game(ServerID);
		}

		if(!res)
		{
			Debug.LogError("error connect:"+_curConnType);
			UI_Connect.instance.ShowType(2);
			_conState = SockState.e_none;
			isReConncet = false;
		}
	}

	void Update()
	{
		switch(_conState)
		{
		case SockState.e_none:
			break;
		case SockState.e_connecting:
			// Past the deadline the attempt is given up with no retry.
			if(Time.realtimeSinceStartup>ConnectTime)
			{
				isConnecting=false;
				UI_Connect.instance.ShowType(2);
				isReConncet=false;
				_conState=SockState.e_none;
			}
			break;
		case SockState.e_connected:
			// Closing with false sets e_none, so this loss is not retried.
			if(sock==null||!sock.GetSocket().Connected)
			{
				Debuger.Log("e_connected state disconnect");
				sock.CloseSocket(false);
				return;
			}
			sock.Proc();
			if(isReConncet)
			{
				isReConncet=false;
			}
			// True only on the first connected frame after a Connect_* call, so these steps run
			// once per connection.
			if(isConnecting)
			{
				isConnecting=false;
				UI_Connect.instance.Show(false);
				
				if(CRGameStart.instance!=null&&CRGameStart.instance.isLoadOk)
				{
					m_pSend.SEND_CG_REQ_ENTERGAME(token);
				}
			}
			break;
		case SockState.e_disconnect:
				// The window starts at the first disconnect and is not restarted while isReConncet
				// stays true, so repeated failures retry only until reConnectOverTime seconds
				// after it.
				if(!isReConncet)
				{
					isReConncet=true;
					reConnectTime = Time.realtimeSinceStartup+reConnectOverTime;
				}
				if(Time.realtimeSinceStartup<reConnectTime)
				{
					Reconnect();
				}else
				{
					UI_Connect.instance.ShowType(2);
					isReConncet=false;
					_conState = SockState.e_none;
				}
			break;
		}		
	}

	public void AddDelegatePacketProc(PacketProc pktproc)
	{
		sock.AddPacketProcs(pktproc);
	}
	public void DelDelegatePacketProc(PacketProc pktproc)
	{
		sock.DelPacketProcs(pktproc);
	}
	void OnApplicationQuit()
	{
		if(sock != null)
		{
			Debuger.Log("Application quit ,clean socket resource");
		    sock.Reset();
		}

		 _instance = null;
	}
	
    /// <summary>
    /// Called from MCSocket.ProcPacket with a stream over the payload only.
    /// </summary>
    public void AnsNetWork(int id, System.IO.Stream body)
	{
		Debuger.Log("Recv Msg from server: id="+(Msg.MsgId)id);
		
		switch((Msg.MsgId)id)
		{
			case Msg.MsgId.ID_RspLogin:
		         {
        			Msg.RspLogin rspMsg = new Msg.RspLogin();
        			Msg.RspLogin.Deserialize(body, rspMsg);
					token = rspMsg.Token;

                    // get server-list
                    m_pSend.SEND_CG_REQ_SERVER(0);
				 }
			
			break;
			
			case Msg.MsgId.ID_RspServer:
					{
						Msg.RspServer rspMsg = new Msg.RspServer();
						Msg.RspServer.Deserialize(body, rspMsg);
	
						// Register GameServer
						foreach (Msg.ServerInfo svrInfo in rspMsg.Servers)
						{
							this.allServers[svrInfo.Sid] = svrInfo;
							// newestServer ends as the highest Sid seen: Sids 3, 7, 5 leave server
							// 7.
							if(this.newestServer == null) 
								this.newestServer = svrInfo;
							else
							{
								if(svrInfo.Sid > this.newestServer.Sid)
									this.newestServer = svrInfo; 
							}
					    }


					// After the list arrives, the gate socket is closed with false, setting e_none
					// so Update does not reconnect to the gate.
					if(UI_carLogin.instance)
						{
							UI_carLogin.instance.ShowType(2);
							CheckVersion.instance.getUpdateTxt();
						}
					
						// disconnect with gate-server
						sock.CloseSocket(false);

				}break;
			
			
				case Msg.MsgId.ID_EnterGame:
					break;
			
		default:
            break;
		}    
    }

}
