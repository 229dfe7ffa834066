/*
 * Shows the public or private chat history from CRChatManager's lists as rows cloned from a hidden
 * template, and sends new messages through NetworkMgr. Switching tabs in SetTypeButton moves the
 * AddOneMsg subscription to the matching Messenger event and rebuilds the rows in SetNowMsg, which
 * builds them 0.2 seconds later in _SetChat. Rows are named tem1, tem2 and so on, and
 * OnButtonClick parses a clicked name back to a list index to pick the private-message target.
 * nowChatType chooses the shown list, while sendType and the send fields choose how and to whom
 * text is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_carChat : CRBaseUI {
    public static UI_carChat instance;
    GameObject template;
    UIGrid uiGrid;
    UISlider sldPre;
    UIButton btnPublic;
    UIButton btnPrivate;
    GameObject objPriSend;
    UILabel labToName;
    UIInput labpriMsg;
    GameObject objPubSend;
    UIInput labpubMsg;

    /// <summary>
    /// A value of 1 shows the public tab and CRChatManager.pubList. Any other value shows the
    /// private tab and priList.
    /// </summary>
    int nowChatType = 1;
    /// <summary>
    /// This is a copy of the shown list. Row tem(n) displays element n-1, and AddOneMsg extends the
    /// list when a message arrives.
    /// </summary>
    List<Msg.Say> nowShowMsgs = new List<Msg.Say>();

    /// <summary>
    /// A value of 1 shows the public input panel. Any other value shows the private panel,
    /// addressed by the three fields below, which OnButtonClick fills from a clicked row.
    /// </summary>
    int sendType = 1;
    uint sendTid;
    string sendName = string.Empty;
    uint sendSex = 0;

    public override void OnStart() {
        instance = this;
        template = transform.Find("objChat/template").gameObject;
        template.transform.localPosition = new Vector3(0, 10000, 0);
        uiGrid = transform.Find("objChat/UIScrollView/UIGrid").GetComponent<UIGrid>();
        btnPublic = transform.Find("btnPublic").GetComponent<UIButton>();
        btnPrivate = transform.Find("btnPrivate").GetComponent<UIButton>();
        sldPre = transform.Find("objChat/sldPre").GetComponent<UISlider>();
        objPriSend = transform.Find("objPriSend").gameObject;
        labToName = objPriSend.transform.Find("btnAim/labName").GetComponent<UILabel>();
        labpriMsg = objPriSend.transform.Find("Input").GetComponent<UIInput>();
        objPubSend = transform.Find("objPubSend").gameObject;
        labpubMsg = objPubSend.transform.Find("Input").GetComponent<UIInput>();
    }

    public override void Show(bool bshow) {
        base.Show(bshow);
        if (bshow) {
            UI_carMain.instance.ChangeTitle(241);
            CRChatManager.mainMsgNum = 0;
            UI_carMain.instance.SetMsgNum();
            SetTypeButton();
            SetSend();

            Messenger.AddListener("mainReturn", OnReturn);
        } else {
            // Each removal is guarded by a key check on the event table. Both message events are
            // dropped because SetTypeButton leaves at most one of them subscribed.
            if (Messenger.eventTable.ContainsKey("mainReturn"))
                Messenger.RemoveListener("mainReturn", OnReturn);
            if (Messenger.eventTable.ContainsKey("PriMsg"))
                Messenger.RemoveListener<Msg.Say>("PriMsg", AddOneMsg);
            if (Messenger.eventTable.ContainsKey("PubMsg"))
                Messenger.RemoveListener<Msg.Say>("PubMsg", AddOneMsg);
        }
    }

    void OnReturn() {
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain");
    }

    /// <summary>
    /// The selected tab gets the ax sprite on all four button states, and the other tab gets zc.
    /// </summary>
    public void SetTypeButton() {
        if (nowChatType == 1) {
            btnPublic.normalSprite = "lj_biaoqianye_skip_ax";
            btnPublic.hoverSprite = "lj_biaoqianye_skip_ax";
            btnPublic.pressedSprite = "lj_biaoqianye_skip_ax";
            btnPublic.disabledSprite = "lj_biaoqianye_skip_ax";
            btnPrivate.normalSprite = "lj_biaoqianye_skip_zc";
            btnPrivate.hoverSprite = "lj_biaoqianye_skip_zc";
            btnPrivate.pressedSprite = "lj_biaoqianye_skip_zc";
            btnPrivate.disabledSprite = "lj_biaoqianye_skip_zc";

            // Removing the handler before adding it keeps a single AddOneMsg handler however often
            // the tab is selected. The other channel's handler is also removed, so its messages
            // are not appended here.
            if (Messenger.eventTable.ContainsKey("PubMsg"))
                Messenger.RemoveListener<Msg.Say>("PubMsg", AddOneMsg);
            Messenger.AddListener<Msg.Say>("PubMsg", AddOneMsg);
            if (Messenger.eventTable.ContainsKey("PriMsg"))
                Messenger.RemoveListener<Msg.Say>("PriMsg", AddOneMsg);
        } else {
            btnPublic.normalSprite = "lj_biaoqianye_skip_zc";
            btnPublic.hoverSprite = "lj_biaoqianye_skip_zc";
            btnPublic.pressedSprite = "lj_biaoqianye_skip_zc";
            btnPublic.disabledSprite = "lj_biaoqianye_skip_zc";
            btnPrivate.normalSprite = "lj_biaoqianye_skip_ax";
            btnPrivate.hoverSprite = "lj_biaoqianye_skip_ax";
            btnPrivate.pressedSprite = "lj_biaoqianye_skip_ax";
            btnPrivate.disabledSprite = "lj_biaoqianye_skip_ax";

            if (Messenger.eventTable.ContainsKey("PriMsg"))
                Messenger.RemoveListener<Msg.Say>("PriMsg", AddOneMsg);
            Messenger.AddListener<Msg.Say>("PriMsg", AddOneMsg);
            if (Messenger.eventTable.ContainsKey("PubMsg"))
                Messenger.RemoveListener<Msg.Say>("PubMsg", AddOneMsg);
        }

        SetNowMsg();
    }

    public void SetNowMsg() {
        nowShowMsgs.Clear();

        if (nowChatType == 1) {
            for (int a = 0; a < CRChatManager.pubList.Count; a++) {
                nowShowMsgs.Add(CRChatManager.pubList[a]);
            }
        } else {
            for (int a = 0; a < CRChatManager.priList.Count; a++) {
                nowShowMsgs.Add(CRChatManager.priList[a]);
            }
        }

        // Destroy takes effect after the current frame. By the time the delayed build repositions
        // the grid, the old rows are gone. An empty list schedules no build, so the grid stays
        // empty.
        ClearAllModel();
        if (nowShowMsgs.Count > 0)
            Invoke("_SetChat", 0.2f);
    }

    public void ClearAllModel() {
        // Enumerating a Transform yields its direct children, so every row under the grid is
        // destroyed. The lookup here returns the grid's own transform.
        foreach (Transform child in uiGrid.gameObject.GetComponentInChildren<Transform>()) {
            Destroy(child.gameObject);
        }
    }

    public void _SetChat() {
        for (int i = 0; i < nowShowMsgs.Count; i++) {
            GameObject go = NGUITools.AddChild(uiGrid.gameObject, template);
            go.collider.enabled = true;
            go.layer = template.layer;
            // The 1-based number in the row name is what OnButtonClick parses to find the message
            // behind a clicked name.
            go.name = "tem" + (i + 1);
            SetOneMsg(nowShowMsgs[i], go);
        }
        uiGrid.Reposition();

        // Through Invoke, the slider is set to 1 on a later update rather than during this call,
        // after the grid has been repositioned.
        Invoke("UpStartPos", 0);
    }

    public void UpStartPos() {
        sldPre.enabled = true;
        sldPre.value = 1;
    }

    public void SetSend() {
        if (sendType == 1) {
            objPubSend.SetActive(true);
            objPriSend.SetActive(false);
        } else {
            objPubSend.SetActive(false);
            objPriSend.SetActive(true);
            // The recipient name is wrapped in NGUI color markup chosen by sendSex 1 or 2. Other
            // values get no color, and [-] closes the tag.
            string pre = string.Empty;
            if (sendSex == 1)
                pre = "[02c6fe]";
            else if (sendSex == 2)
                pre = "[fe368b]";
            labToName.text = pre + sendName + "[-]";
        }
    }

    public void AddOneMsg(Msg.Say info) {
        // Numbering continues from the shown count, and each new message is appended to
        // nowShowMsgs so row names keep matching it; while the list build is pending, it builds this row too.
        int index = nowShowMsgs.Count;
        nowShowMsgs.Add(info);
        if (IsInvoking("_SetChat"))
            return;
        GameObject go = NGUITools.AddChild(uiGrid.gameObject, template);
        go.collider.enabled = true;
        go.layer = template.layer;
        go.name = "tem" + (index + 1);
        SetOneMsg(info, go);

        uiGrid.Reposition();

        Invoke("UpStartPos", 0);
    }

    public void SetOneMsg(Msg.Say info, GameObject go) {
        string pre = string.Empty;
        // Type 1 is a public message. The player's own lines get one color, and other senders get
        // a color by Gender 1 or 2. Other senders' names are underlined.
        if (info.Type == 1) {
            if (info.Sid == CRPlayerManager.mPlayerData.Cid)
                pre = "[1af34d]";
            else if (info.Gender == 1)
                pre = "[02c6fe]";
            else if (info.Gender == 2)
                pre = "[fe368b]";
            string sname = pre + info.Sname + "[-]";
            if (info.Sid == CRPlayerManager.mPlayerData.Cid)
                go.transform.Find("labName").GetComponent<UILabel>().text = sname;
            else
                go.transform.Find("labName").GetComponent<UILabel>().text = "[u]" + sname + "[-]";
            go.transform.Find("labValue").GetComponent<UILabel>().text = "[ffffff]" + info.S + "[-]";
        } else {
            pre = "[f03af7]";
            string sName = string.Empty;
            // For the player's own private messages, the name is mWords[249] followed by the
            // current sendName. This is the present target, not a value stored in the message.
            if (info.Sid == CRPlayerManager.mPlayerData.Cid)
                sName = CRConfigManager.mWords[249] + sendName;
            else
                sName = info.Sname;
            string name = pre + sName + "[-]";
            if (info.Sid == CRPlayerManager.mPlayerData.Cid)
                go.transform.Find("labName").GetComponent<UILabel>().text = name;
            else
                go.transform.Find("labName").GetComponent<UILabel>().text = "[u]" + name + "[-]";
            go.transform.Find("labValue").GetComponent<UILabel>().text = pre + info.S + "[-]";
        }
    }

    public void OnSubmit() {
        // Empty or whitespace-only input is ignored. Public text is sent on channel 1 with target
        // 0, and this method does not display it.
        if (sendType == 1) {
            string s = labpubMsg.value;
            if (s.Trim().Length <= 0)
                return;
            NetworkMgr.m_pSend.SEND_CG_REQ_SAY(1, 0, s);
            labpubMsg.value = string.Empty;
        } else {
            string s = labpriMsg.value;
            if (s.Trim().Length <= 0)
                return;
            // Private text is sent on channel 2 to sendTid. A local copy carrying the player's id
            // and nickname is then appended to both manager lists and shown at once.
            NetworkMgr.m_pSend.SEND_CG_REQ_SAY(2, sendTid, s);
            Msg.Say msg = new Msg.Say();
            msg.Type = 2;
            msg.Sid = CRPlayerManager.mPlayerData.Cid;
            msg.Tid = sendTid;
            msg.Sname = CRPlayerManager.mPlayerData.Nickname;
            msg.S = s;
            CRChatManager.priList.Add(msg);
            CRChatManager.pubList.Add(msg);
            AddOneMsg(msg);
            labpriMsg.value = string.Empty;
        }
    }

    public void OnButtonClick(GameObject go) {
        string n = go.name;
        if (n == "btnSend") {
            OnSubmit();
        } else if (n == "labName") {
            string pname = go.transform.parent.name;
            // A row named tem3 gives index 3 and list element 2. The lookup uses the manager list
            // of the active tab, which the rows were numbered from.
            int index = int.Parse(pname.Replace("tem", string.Empty));
            if (nowChatType == 1) {
                sendTid = CRChatManager.pubList[index - 1].Sid;
                sendName = CRChatManager.pubList[index - 1].Sname;
                sendSex = CRChatManager.pubList[index - 1].Gender;
            } else {
                sendTid = CRChatManager.priList[index - 1].Sid;
                sendName = CRChatManager.priList[index - 1].Sname;
                sendSex = CRChatManager.priList[index - 1].Gender;
            }
            // Sender ids 0 and 1 and the player's own id do not switch to private sending.
            // However, the three send fields above have already been overwritten.
            if (sendTid == 0)
                return;
            if (sendTid == 1)
                return;
            if (sendTid == CRPlayerManager.mPlayerData.Cid)
                return;

            // Private sending shows the private panel with the chosen name. btnAim switches back
            // to public sending.
            sendType = 2;
            SetSend();
        } else if (n == "btnPublic") {
            nowChatType = 1;
            SetTypeButton();
        } else if (n == "btnPrivate") {
            nowChatType = 2;
            SetTypeButton();
        } else if (n == "btnAim") {
            sendType = 1;
            SetSend();
        }
    }
}
