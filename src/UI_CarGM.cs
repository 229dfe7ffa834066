/*
 * Console panel that sends typed text to the server and lists the text of incoming GM messages.
 * The packet handler is registered in OnStart and removed in OnDestroy. Text is sent either with
 * the send button or with Enter while the panel is visible, and OnGUI draws a text area that edits
 * the same input text.
 */
using UnityEngine;
using NetworkLib;
using Msg;
using VALDENOR.Car;

public class UI_CarGM : CRBaseUI
{
	public static UI_CarGM instance;

	public MCUI_ChatList textList;

	private UIInput mInput;

	// Use this for initialization
	public override void OnStart () {
		instance = this;
		NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
		mInput = transform.Find ("Input").GetComponent<UIInput> ();
	}

	void OnDestroy()
	{
		if(NetworkMgr.instance != null)
		{
			NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
		}
	}

	// 消息处理
	protected virtual void PacketProc(int id, System.IO.Stream body)
	{
		// Every packet ID reaches this handler; any ID other than ID_GMMsg is ignored.
		MsgId cmd = (MsgId)id;

		switch (cmd)
		{
		case MsgId.ID_GMMsg:
			GMMsg sGMMsg = new GMMsg();
			GMMsg.Deserialize(body, sGMMsg);
			textList.Add(sGMMsg.Text);
			break;
		}
	}

	public void OnButtonClick(GameObject go)
	{
		string sName = go.name;
		if (sName == "btnClose") {
			Show(false);
		}

		if (sName == "btnSend") {
			// Symbols are stripped before sending, and the input is cleared afterwards.
			string str = NGUITools.StripSymbols(mInput.text);
			NetworkMgr.m_pSend.SEND_CG_REQ_GMMSG(str);
			mInput.text = string.Empty;
		}
	}

	void Update()
	{
		if (isShow ()) {
			// Both Enter keys send, but only while the panel is shown.
			if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
				string str = NGUITools.StripSymbols(mInput.text);
				NetworkMgr.m_pSend.SEND_CG_REQ_GMMSG(str);
				mInput.text = string.Empty;
			}
		}
	}

	void OnGUI()
	{
		if (isShow () && Camera.mainCamera != null) {
			Vector2 point = Camera.mainCamera.camera.WorldToScreenPoint (Vector3.zero);
			// Screen Y counts from the bottom and GUI Y from the top, so Y is flipped only when
			// the point lies within the screen height.
			if (point.y <= Screen.height && point.y >= 0) {
				point.y = Screen.height - point.y;
			}
			Vector2 screenPos = GUIUtility.ScreenToGUIPoint (point);
			// The group is a 1000 x 100 box placed 200 left of and 100 below the projected world
			// origin.
			GUI.BeginGroup (new Rect (screenPos.x - 200, screenPos.y + 100, 1000, 100));
			mInput.text = GUILayout.TextArea (mInput.text);
			GUI.EndGroup ();
		}
	}
}
