/*
 * Frames TCP traffic over one of two sockets, gate or game, chosen by _isGate at each Connect. A
 * frame is a 2-byte big-endian length, then that many bytes starting with a 2-byte big-endian
 * message ID. A receiving thread, entered through BeginRecv from the connect callback, blocks in
 * recv_head and queues whole frames in _recvBuf. The main thread's Proc takes out one frame,
 * passes its ID and payload to the PacketProc delegates, then sends queued bytes from _sendBuf.
 * The buffers are shared across threads under _recvLock and _sendLock, and CloseSocket reports to
 * NetworkMgr as e_none or e_disconnect.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

using UnityEngine;

/// <summary>
/// Fixed 40960-byte ring: m_pbegin is the next byte to read, m_pend the next to write, and equal
/// indices mean empty.
/// </summary>
class Sockbuff
{
	public Sockbuff()
	{
		m_size=40960;
		m_buf = new byte[m_size];
		m_pbegin = 0;
		m_pend = 0;
	}

	public int pos(int p) 
	    { 
		 return (p) % m_size; 
	    }

	public void calUsePos(int begin, int end) { 
	     m_pbegin = (begin) % m_size; m_pend = (end) % m_size;
	}
	
	public void calUseSize(int usze) { m_pbegin = 0; m_pend = (usze) %m_size;	}

	/// <summary>
	/// Counts with wraparound: begin 40950 and end 10 give 40960 - 40950 + 10 = 20.
	/// </summary>
	public int GetUseBufSize()
	{
		if (m_pend >= m_pbegin)
			return m_pend - m_pbegin;
		else
			return m_size - m_pbegin + m_pend;
	}
	
		/// <summary>
		/// Needs more than len bytes free so one slot stays empty and a full buffer never looks
		/// empty: with 40950 used, a 10-byte put fails and writes nothing.
		/// </summary>
		public bool Put(byte[] data, int len)
		{
			int cap = GetUseBufSize();
			if (m_size-cap <= len)
				return false;
			for(int i=0;i<len;i++)
			{
				m_buf[m_pend]=data[i];
				m_pend = pos(m_pend+1);
			}
			return true;
		}
		
	/// <summary>
	/// Copies at most the bytes held and returns that count; peeking reads from m_pbegin onward
	/// without moving it.
	/// </summary>
	public int Pop(byte[] o_buf, int len, bool onlypeek)
		{
			int cap = GetUseBufSize();
			if (cap < len)
				len = cap;
			
			for(int i=0;i<len;i++)
			{
				o_buf[i] = m_buf[onlypeek ? pos(m_pbegin+i) : m_pbegin];
				if(!onlypeek)
				  m_pbegin = pos(m_pbegin+1);
			}
			return len;
	}
		
	public void Free(){ m_pbegin = 0; m_pend = 0;}
	
		public byte[] m_buf = null; 
		public int m_size;
		public int m_pbegin, m_pend; 
};

namespace VALDENOR.Car
{
	public class MCSocket
	{
		Socket _socket;
		Socket _GateSocket;
		Sockbuff _sendBuf = new Sockbuff();
		Sockbuff _recvBuf = new Sockbuff();

		// lock resource
		object _sendLock = new object();
		object _recvLock = new object();

		byte[] m_sendBody = new byte[4096];
		byte[] m_recvBody = new byte[4096];
		byte[] m_proxyData = new byte[10240 * 10];
		int m_sendSize;
		int m_recvSize;
		bool _isGate = true;
		
		byte [] recvlen = new byte[2];
		Stream recvMsg = new MemoryStream();
		byte[] recvID = new byte[2];
		byte[] msgBody = new byte[4096];
		bool is_recv_head = true;
		byte[] head = new byte[2];

		PacketProc _packetProcs;

		public static String osVersion = "17";
		public static int netType = 1;
		public static int cmType = 4;

		public MCSocket()
		{
		}

		public void Proc()
		{
			ProcRecvBuffer();
			ProcSendBuffer();
		}

		string getPath() {
			return Application.persistentDataPath;
		}

		/// <summary>
		/// While an attempt is pending it returns true without a new socket. Otherwise it empties
		/// the buffers and counters and makes the new socket the selected one; the socket is passed
		/// as AsyncState, which GateConnected reads back. True means only that the attempt was
		/// queued.
		/// </summary>
		public bool Connect(string ip,int port,AsyncCallback connected,bool isGate)
		{
			try
			{
			if(isConnecting)
			{
				return true;
			}
			isConnecting = true;
			_recvBuf.Free();
			_sendBuf.Free();

			m_recvSize = 0;
			send_len = 0;
			m_sendSize = 0;

			_isGate = isGate;
			

			Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			if(isGate)
				_GateSocket = s;
			else
				_socket = s;
			// Started from a worker thread: on .NET a connect that finishes at once runs its callback on
			// the calling thread, and the callbacks then block in BeginRecv.
			System.Threading.ThreadPool.QueueUserWorkItem(delegate { s.BeginConnect(ip,port,connected,s); });
			Debuger.Log("create socket ok: "+s.ToString());
			return true;
			}
			catch(Exception e)
			{
				Debug.LogError("connect error:  "+e.ToString());
				return false;
			}
		}

		/// <summary>
		/// Runs recv_head on the calling thread in blocking mode, so it returns only when that loop
		/// ends.
		/// </summary>
		public bool isConnecting=false;public bool BeginRecv()
		{
		
			Debuger.Log("beigin recv: "+_isGate);
			Socket sock = _isGate?_GateSocket:_socket;
			sock.Blocking = true;
			recv_head(sock);
			return true;
		}
		
		
		
		/// <summary>
		/// Receive may return fewer bytes than asked, so each read loops until complete; 0 or less
		/// means the peer closed. The head is queued along with the body because ProcRecvBuffer
		/// parses frames again from _recvBuf.
		/// </summary>
		void recv_head(Socket sock)
		{
			// One frame a pass: a call per frame would use up the thread's stack in a long session.
			for(;;)
			{
				m_recvSize=2;
				recv_len=0;
				while(recv_len<m_recvSize)
				{
					int length = sock.Receive(recvlen,recv_len,m_recvSize-recv_len,SocketFlags.None);

					recv_len += length;
					if(length<=0)
					{
						// remote peer has close
						Debuger.Log("Recv res1===============errror: "+length);
						CloseSocket(sock,false);
						return;
					}
				}
				if(recv_len == m_recvSize)
				{
						UInt16 headLen = BitConverter.ToUInt16(recvlen, 0);
						
						// On a little-endian host, bytes 0x00 0x10 give ToUInt16 0x1000; as Int16
						// shifted left 16 that is 0x10000000, which NetworkToHostOrder reverses to
						// 16.
						m_recvSize=IPAddress.NetworkToHostOrder((Int16)headLen<<16);
						// Only 1 to 4096 bytes, the size of m_recvBody, are accepted.
						if(m_recvSize<=0||m_recvSize>102400||m_recvSize>m_recvBody.Length)
						{
							Debuger.Log("Recv res1===============errror: "+m_recvSize);
							CloseSocket(sock,false);
							return;
						}
						AddRecvData(recvlen,2);
				
						recv_len=0;
						while(recv_len<m_recvSize)
						{
							int length = sock.Receive(m_recvBody,recv_len,m_recvSize-recv_len,SocketFlags.None);
							recv_len += length;
							if(length<=0)
							{
								// remote peer has close
								Debuger.Log("Recv res1===============errror: "+length);
								CloseSocket(sock,false);
								return;
							}
						}
						if(recv_len == m_recvSize) 
						{
							AddRecvData(m_recvBody,m_recvSize);
						}
				}
			}
		}

		int recv_len;
		int bodyLen;
		/// <summary>
		/// Callback form of the head read: it asks again while the head is short and, when one call
		/// brought both bytes, checks the length, queues the head and starts ReceiveBody.
		/// </summary>
		public void ReceiveHead(IAsyncResult ar)		
		{
				Socket sock = _isGate?_GateSocket:_socket;
		
				try
				{
				int curbytes = sock.EndReceive(ar);
				recv_len+=curbytes;
				if(curbytes<0)
				{
					// remote peer has close
					Debuger.Log("Recv res1===============errror: "+curbytes);
					CloseSocket(sock,false);
					return;
				}
				{
					if(recv_len<m_recvSize)
					{
						sock.BeginReceive(recvlen,recv_len,m_recvSize-recv_len,SocketFlags.None,new AsyncCallback(ReceiveHead),sock);
					}
						
					if(curbytes ==2)
					{
						UInt16 length = BitConverter.ToUInt16(recvlen, 0);
						
						m_recvSize=IPAddress.NetworkToHostOrder((Int16)length<<16);
						if(m_recvSize<=0||m_recvSize>102400||m_recvSize>m_recvBody.Length)
						{
							Debuger.Log("Recv res1===============errror: "+curbytes);
							CloseSocket(sock,false);
							return;
						}
						AddRecvData(recvlen,2);
						sock.Blocking=false;
						sock.BeginReceive(m_recvBody,0,m_recvSize,SocketFlags.None,new AsyncCallback(ReceiveBody),sock);
						recv_len=0;
					}
				}
				}
				catch(Exception e)
				{
					Debuger.Log("Recv res1===============errror: "+e.ToString());
						CloseSocket(sock,false);
						return;
				}
				
		}

		/// <summary>
		/// Asks for the rest until m_recvSize bytes are in, then queues the body and goes back to
		/// BeginRecv.
		/// </summary>
		public void ReceiveBody(IAsyncResult ar)
		{
			Socket sock = _isGate?_GateSocket:_socket;
			try
			{
				int curbytes = sock.EndReceive(ar);
				recv_len+=curbytes;
				if(curbytes<0)
				{
					CloseSocket(sock,false);
					return;
				}
				{
					if(recv_len<m_recvSize)
					{
						Debuger.LogError("Recv res2===============not complete: "+recv_len+": "+m_recvSize);
						sock.BeginReceive(m_recvBody,recv_len,m_recvSize-recv_len,SocketFlags.None,new AsyncCallback(ReceiveBody),sock);
					}
					else
					{
						AddRecvData(m_recvBody,m_recvSize);
						BeginRecv();
					}
					
				}
			}
			catch(Exception e)
			{
				Debuger.Log("Recv res2===============errror: "+e.ToString());
						CloseSocket(sock,false);
						return;
			}
		}


		/*
		 *接收回调函数 
		 */
		public void ReceiveCallback(IAsyncResult ar)
		{
			Socket sock = _isGate?_GateSocket:_socket;

			try
			{
				int curbytes = sock.EndReceive(ar);
				if(curbytes>0)
				{
					AddRecvData(m_recvBody,curbytes);
					BeginRecv();
				}
			}
			catch(Exception e)
		{
			// CloseSocket with false sets e_none, which the next line overrides with e_disconnect
			// so Update retries.
			CloseSocket(sock,false);
				NetworkMgr.instance.SetConState(NetworkMgr.SockState.e_disconnect);
		}
		}

		/*
		 *加入接受数据到接受缓存中
		 */
		public int AddRecvData(byte[] pData,int nSize)
		{
			// Data that does not fit waits for ProcRecvBuffer to make room, so no frame loses its
			// head or body; it is dropped as a whole, and 0 returned, once the connection is closed.
			Socket sock = GetSocket();
			lock(_recvLock)
			{
				if(nSize<=0)
				{
					return 0;
				}
				
				while (!_recvBuf.Put(pData,nSize))
				{
					// Wait releases _recvLock so ProcRecvBuffer can pop a frame and PulseAll; the
					// 100 ms limit lets the loop recheck the socket without a pulse.
					System.Threading.Monitor.Wait(_recvLock, 100);
					if (null == sock || !sock.Connected)
					{
						Debug.Log("AddRecvData:"+pData+nSize);
						return 0;
					}
				}
			}
			return nSize;
		}

		/*
		 *处理接受缓存中的数据 
		 */
		public void ProcRecvBuffer()
		{
			// One frame per call: the head is peeked, and nothing is popped until the whole frame
			// is in.
			int uBodyLen = 0;
			int unit_len=0;
			lock(_recvLock)
			{
				Socket sock = _isGate?_GateSocket:_socket;
				uBodyLen = 0;
				unit_len=0;
				unit_len = _recvBuf.GetUseBufSize();
				
				if(unit_len<2)
					return;

					// The main thread reads frame heads into its own buffer: recvlen belongs to the
					// receiving thread, which may be filling it at the same time.
					_recvBuf.Pop(head,2,true);
					UInt16 length = BitConverter.ToUInt16(head, 0);
						
					uBodyLen=IPAddress.NetworkToHostOrder((Int16)length<<16);
							
					// The length includes the 2-byte ID, so it must be at least 2 and the rest
					// must fit msgBody; otherwise the link closes without reconnect.
					if(uBodyLen<2||uBodyLen>102400||uBodyLen-2>msgBody.Length)
					{
						CloseSocket(sock,false);
						return;
					}
					if(unit_len<uBodyLen+2) // 说明消息体还没有接受完成
						return;
						
						_recvBuf.Pop(head,2,false);
						_recvBuf.Pop(m_proxyData,uBodyLen,false);
						// Wakes AddRecvData if it is waiting for the room just freed.
						System.Threading.Monitor.PulseAll(_recvLock);
	
						
						recvMsg.Position = 0;
						recvMsg.Write(m_proxyData,0,uBodyLen);
						recvMsg.Position=0;
						// Handlers run under _recvLock, so the receiving thread cannot queue data
						// until they return.
						ProcPacket(recvMsg,uBodyLen-2);
			}
		}


		/*
		 *加入要发送的数据到发送缓存中 
		 */
		public int AddSendData(byte[] pData,int nSize)
		{
			// Over 102400 bytes, no connected socket, or no room in _sendBuf each close with
			// reconnect and return 0.
			Socket sock = _isGate?_GateSocket:_socket;
		
			if (nSize > 102400)
			{
				Debug.Log("addsenddata, nSize larger then buffer size:"+nSize); 
				CloseSocket(sock,true);
				return 0;
			}

			if (null == sock || !sock.Connected)
			{
				// The refused message is copied to CRPlayerManager in a buffer of at least 1024
				// bytes, with its length kept apart.
				CRPlayerManager.lastMsgLenght = nSize;
				CRPlayerManager.lastMsgBody = new byte[Math.Max(1024, nSize)];
				Array.Copy(pData,0,CRPlayerManager.lastMsgBody,0,nSize);
				CloseSocket(sock,true);
				return 0;
			}
			/*
			 *申请 发送 缓存 临界资源锁 
			 */
			lock(_sendLock)
			{
				if (!_sendBuf.Put(pData,nSize))
				{
					Debug.Log("addsenddata, Put buffer error:"+nSize);
					CloseSocket(sock,true);
					return 0;
				}
			}
			return nSize;
		}

		/*
		 *处理发送缓存中的数据 
		 */

		bool isSending=false;
		int send_len;
		/// <summary>
		/// At most one 4096-byte chunk per call: 6000 queued bytes go as 4096, then 1904 on the
		/// next Proc.
		/// </summary>
		public bool ProcSendBuffer()
		{
			if(isSending)
				return true;
			isSending=true;
			lock(_sendLock)
			{
				Socket sock = _isGate?_GateSocket:_socket;
				int uBodyLen = _sendBuf.GetUseBufSize();
				
				
				if(uBodyLen<1)
				{
					isSending=false;
					return true;
				}
				if(null==sock || !sock.Connected)
				{
					isSending=false;
					CloseSocket(sock,true);
					return false;
				}
				if (uBodyLen>4096)
					m_sendSize = 4096;
				else
					m_sendSize = uBodyLen;
				
				_sendBuf.Pop(m_sendBody,m_sendSize,false);

				
				send_len=0;
				Send();
				isSending=false;
				return true;
			}
		}

		public bool Send()
		{
			Socket sock = _isGate?_GateSocket:_socket;
			if(!sock.Connected)
				return false;
			try{
				int len = sock.Send(m_sendBody,m_sendSize,SocketFlags.None);
				if(len<0)
				{
					Debug.Log("send error!break="+len);
					return false;
				}
			}catch(Exception e)
			{
				Debug.LogError(e.ToString());
			}
			
			return true;
		}

		/*
		 *处理一个已经接受的数据包 
		 */
		public void ProcPacket(Stream msg,int size)
		{
			// The ID is big-endian like the head, so bytes 0x00 0x05 give 5; size is the payload
			// after it.
			msg.Read(recvID,0,2);
			int body = BitConverter.ToUInt16(recvID, 0);
			UInt16 pId=(UInt16)IPAddress.NetworkToHostOrder((Int16)body<<16);
				msg.Position=2;
			Debuger.Log("recv msg id:"+pId+"   size:"+size);

			msg.Read(msgBody,0,size);
			// A new stream holds just the payload, at position 0, for the handlers.
			Stream _msg = new MemoryStream();
			
			_msg.Write(msgBody,0,size);
			_msg.Position=0;
			switch((Msg.MsgId)pId)
			{
			// Heartbeats stop here; other IDs go to every registered handler in the order added.
			case Msg.MsgId.ID_HeartBeat:
				break;
			default:
				{
					_packetProcs(pId,_msg);
					break;
				}
				
			}
		}

		/*
		 *加入一个包处理的函数 
		 */
		public void AddPacketProcs(PacketProc proc)
		{	
			_packetProcs += proc;
		}
		public void DelPacketProcs(PacketProc proc)
		{
			_packetProcs -= proc;
		}

		public Socket GetSocket()
		{
			Socket sock = _isGate?_GateSocket:_socket;
				return sock;
		}

		public void CloseSocket (bool isRecon)
		{
			Socket sock = _isGate?_GateSocket:_socket;
			CloseSocket(sock,isRecon);
		}

		 /// <summary>
		 /// e_disconnect makes NetworkMgr.Update retry; e_none leaves it idle.
		 /// </summary>
		 public void CloseSocket(Socket sock,bool isReconnect)
		{
			
			Debuger.LogError("disconnected !!!!!=isReconnect="+isReconnect);
			if(isReconnect)
			{	
				NetworkMgr.instance.SetConState(NetworkMgr.SockState.e_disconnect);
			}
			else
			NetworkMgr.instance.SetConState(NetworkMgr.SockState.e_none);
			Reset(sock);
		}
		public void Reset()
		{
			Socket sock = _isGate?_GateSocket:_socket;
		   Reset (sock);
		}

		/// <summary>
		/// Assigning null to the parameter leaves the _socket or _GateSocket field holding the
		/// closed socket, not null.
		/// </summary>
		public  void Reset(Socket sock)
		{
			_recvBuf.Free();
			_sendBuf.Free();

			m_recvSize = 0;
			send_len = 0;
			m_sendSize = 0;
			if(null!=sock)
			{
				sock.Close();
			}
			sock=null;
		}

	}

}
