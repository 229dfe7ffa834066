/*
 * A Unity test screen for MnaSocket with three buttons. The first runs connect, send, receive and
 * close asynchronously. The second runs the same steps synchronously. The third runs a URL lookup
 * followed by an HTTP report. Each button makes a new socket and calls Init with the persistent
 * data path before anything else; the async steps then run in a chain, connected to sended to
 * recved, all sharing the socket field. Every result is appended to longString, which is shown in
 * a scroll view that touch drags move, with inertia after a fast swipe.
 */
using UnityEngine;
using System;
using System.Text;

public class MnaTest : MonoBehaviour {

	public string longString = "test:";
	private int initCode = -1;
	private int connectCode = -1;
	private int sendCode = -1;
	private int recvCode = -1;
	private int closeCode = -1;
	private int betterUrlCode = -1;

	private MnaSocket socket;
	private int round;

	/// <summary>
	/// Integer division runs first, so a width of 900 gives 900/3*2 = 600; buttons sit at this x
	/// and the scroll view is AREA-50 wide.
	/// </summary>
	private int AREA = Screen.width / 3 * 2;

	//惯性
	public Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// While this is non-zero and no finger is down, Update keeps scrolling and decays it.
	/// </summary>
	public float scrollVelocity = 0f;
	public float timeTouchPhaseEnded = 0f;
	public Vector2 lastDeltaPos;
	public float inertiaDuration = 0.5f;

	// Use this for initialization
	void Start () {
		socket = new MnaSocket();
	}

	void Update()
	{
		//用户进行滑动
		if (Input.touchCount > 0)
		{
			//如果是移动状态
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				scrollPosition.y += Input.GetTouch(0).deltaPosition.y;

				lastDeltaPos = Input.GetTouch(0).deltaPosition;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				print ("End:" + lastDeltaPos.y + "|" + Input.GetTouch(0).deltaTime);
				// Only a final move over 20 pixels starts inertia, at half the last speed
				// truncated to int: a delta of 40 over 0.02 s gives 1000.
				if (Mathf.Abs(lastDeltaPos.y) > 20.0f)
				{
					scrollVelocity = (int)(lastDeltaPos.y * 0.5 / Input.GetTouch(0).deltaTime); 
					print (scrollVelocity);
				}
				timeTouchPhaseEnded = Time.time;
			}
		} 
		else//没有进行滑动
		{
			//如果有速度，说明刚滑动完，进入惯性阶段
			if (scrollVelocity != 0.0f)
			{
				// Lerp clamps t, so speed falls linearly to zero; with inertiaDuration 0.5, after
				// 0.25 s t is 0.5 and speed is halved.
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);

				scrollPosition.y += frameVelocity * Time.deltaTime;

				// Zeroing the speed ends the inertia branch until the next swipe.
				if (t >= 1f)
					scrollVelocity = 0;
			}
		}

	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(AREA, 10, 150, 100), "开始异步socket测试")) {
			round++;

			socket=new MnaSocket();

			initCode = socket.Init("14", getPath());
			longString += "\n init 状态(0为成功)：" + initCode;

			// The connected callback starts the send, receive and close chain.
			socket.BeginConnect("tcptest.example" ,80, 1, 4, 3000, new AsyncCallback(connected), null);

			longString += "\n\n round:" + round;

		}
		if (GUI.Button(new Rect(AREA, 160, 150, 100), "开始同步socket测试")) {
			round++;

			socket=new MnaSocket();

			initCode = socket.Init("14", getPath());

			connectCode = socket.Connect ("tcptest.example", 80, 1, 4, 3000);
			Debug.Log("connectcode :" + connectCode);

			bool connected = socket.isConnected();
			// Returning here skips send, receive, close and every summary line below.
			if (!connected) {
				longString += "\n connection down!!!:" + round;
					return;
			}

			// Only the first two bytes are sent, because the count passed is 2.
			byte[] data = new byte[5];
			data[0] = 0x00;
			data[1] = 0x01;
			sendCode = socket.Send(data, 2);
			Debug.Log("sendcode:" + sendCode);


			byte[] bytes = new byte[1024];

			recvCode = socket.Receive(bytes, 2);		
			Debug.Log("receivecode:" + recvCode);

			closeCode = socket.Close ();
			Debug.Log("closecode" + closeCode);

			longString += "\n\n round:" + round;

			longString += "\n init 状态(0为成功)：" + initCode;
			longString += "\n connect 状态(0为成功)：" + connectCode;
			longString += "\n socket connected：" + connected;
			longString += "\n send 发送长度：" + sendCode;
			longString += "\n recv 接收长度：" + recvCode;
			longString += "\n close 状态(0为成功)：" + closeCode;
		}
		if (GUI.Button(new Rect(AREA, 310, 200, 100), "betterUrl 测试")) {
			round++;

			socket=new MnaSocket();
			initCode = socket.Init("14", getPath());

			// These lengths start at the builders' capacity and go by ref, as does port, so the
			// call can overwrite them.
			int port = 0;
			int oriUrlLen = 255;
			int betterHostLen = 255;
			StringBuilder oriUrl = new StringBuilder (oriUrlLen);
			StringBuilder betterHost = new StringBuilder (betterHostLen);

			betterUrlCode = socket.getBetterUrl ("http://httptest.example:8080/a.jpg", 1, 1, oriUrl, ref oriUrlLen, ref port, betterHost, ref betterHostLen);

			longString += "\n\n round:" + round;

			longString += "\n betterUrlCode:" + betterUrlCode;
			longString += "\n init 状态(0为成功)：" + initCode;
			longString += "\n oriUrl:origintest.example";
			longString += "\n betterUrl:" + oriUrl;
			longString += "\n betterPort:" + port;
			longString += "\n betterHost:" + betterHost;

			// The report uses the host that getBetterUrl wrote into betterHost.
			int httpreportCode = socket.HttpReport (betterHost.ToString (), 3000, 6, 6, false);
			longString += "\n httpreportCode:" + httpreportCode;
		}

		GUIStyle tempStyle = new GUIStyle ();
		tempStyle.fixedWidth = 30f;
		// The result is assigned back, so GUI scrolling and touch scrolling share one position.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition,GUILayout.Width(AREA-50),GUILayout.Height(Screen.height));
		GUIStyle tempStyle2 = new GUIStyle ();
		tempStyle2.fontSize = 30;
		GUILayout.Label (longString,tempStyle2);
		GUILayout.EndScrollView ();

	}

	public void connected(IAsyncResult iar)
	{
		// This callback appends to longString, the same string OnGUI draws.
		connectCode = socket.EndConnect(iar);
		Debug.Log("connected :" + connectCode);
		longString += "\n connect 状态(0为成功)：" + connectCode;

		bool connected = socket.isConnected();
		if (!connected) {
			longString += "\n connection down!!!:" + round;
			return;
		}


		byte[] data = new byte[5];
		data[0] = 0x00;
		data[1] = 0x01;
		// Chains on: sended ends this send and starts the receive.
		socket.BeginSend(data, 2, new AsyncCallback(sended), null);

	}
	public void sended(IAsyncResult iar)
	{
		sendCode = socket.EndSend(iar);
		Debug.Log("sended :" + sendCode);
		longString += "\n send 发送长度：" + sendCode;

		byte[] bytes = new byte[1024];
		socket.BeginReceive(bytes, 2, new AsyncCallback(recved), null); 
	}
	public void recved(IAsyncResult iar)
	{
		recvCode = socket.EndReceive(iar);
		Debug.Log("recved :" + recvCode);
		longString += "\n recv 接收长度：" + recvCode;

		// Closing here ends the async chain.
		closeCode = socket.Close ();
		Debug.Log ("closeCode:" + closeCode);
		longString += "\n close 状态(0为成功)：" + closeCode;
	}

	public string getPath()
	{
		return Application.persistentDataPath; 
	}
}
