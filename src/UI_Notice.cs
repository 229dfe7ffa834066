/*
 * Shared notice panel with three layouts: a plain message, a message with confirm buttons, and a
 * message with confirm and cancel. ShowType activates one panel, records the layout and shows the
 * UI. Button clicks pass a result code to the stored ResultHandle, then hide the panel and drop
 * the handle.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_Notice : CRBaseUI
{
    public static UI_Notice instance;
    /// <summary>
    /// Callback for the current type 2 or 3 notice; set by ShowMsgA/ShowMsgAB and cleared after any
    /// button click.
    /// </summary>
    ResultHandle _resultHandle;

    GameObject objMsg1;
    GameObject objMsg2;
    GameObject objMsg3;

    UILabel labMsg1;
    UILabel labMsg2;
    UILabel labMsg3;

    GameObject fullBj;
    /// <summary>
    /// Layout in use: 1 plain, 2 confirm, 3 confirm/cancel. Only type 1 can be dismissed by tapping
    /// the background.
    /// </summary>
    int currType = 0;

    public override void OnStart()
    {
        instance = this;

        objMsg1 = transform.Find("Panel00").gameObject;
        labMsg1 = objMsg1.transform.Find("Label").GetComponent<UILabel>();

        objMsg2 = transform.Find("Panel01").gameObject;
        labMsg2 = objMsg2.transform.Find("noticeInfo").GetComponent<UILabel>();

        objMsg3 = transform.Find("Panel02").gameObject;
        labMsg3 = objMsg3.transform.Find("noticeInfo").GetComponent<UILabel>();

        fullBj = transform.Find("fullBj").gameObject;
        UIEventListener.Get(fullBj).onClick = OnFullClick;
    }

    void OnFullClick(GameObject go)
    {
        if (currType == 1)
        {
            Show(false);
        }
    }


    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }

    public void HideUI()
    {
        Show(false);
    }


    /// <summary>
    /// 显示普通消息
    /// </summary>
    /// <param name="msg"></param>
    public void ShowMsg(string msg)
    {
        // Cancels any pending delayed call to HideUI, so an earlier scheduled hide does not close
        // this new message.
        this.CancelInvoke("HideUI");
        ShowType(1);
        labMsg1.text = msg;
    }
    public void ShowMsg(int msgNum)
    {
        // Looks the text up in CRConfigManager.mWords by number and reuses the string overload.
        string msg = CRConfigManager.mWords[msgNum];
        ShowMsg(msg);
    }

    /// <summary>
    /// 显示消息... 确定返回
    /// </summary>
    /// <param name="msg"></param>
    public void ShowMsgA(string msg, ResultHandle handle)
    {
        ShowType(2);
        labMsg2.text = msg;
        // Replaces any earlier handle without calling it.
        _resultHandle = handle;
    }
    public void ShowMsgA(int msgNum, ResultHandle handle)
    {
        string msg = CRConfigManager.mWords[msgNum];
        ShowMsgA(msg, handle);
    }

    /// <summary>
    /// 显示消息... 确定  取消返回
    /// </summary>
    /// <param name="msg"></param>
    public void ShowMsgAB(string msg, ResultHandle handle)
    {
        ShowType(3);
        labMsg3.text = msg;
        _resultHandle = handle;
    }
    public void ShowMsgAB(int msgNum, ResultHandle handle)
    {
        string msg = CRConfigManager.mWords[msgNum];
        ShowMsgAB(msg, handle);
    }
    public void ShowType(int type)
    {
        currType = type;
        // A type other than 1–3 still sets currType and shows the UI but leaves the panels as they
        // were.
        if (type == 1)
        {
            objMsg1.SetActive(true);
            objMsg2.SetActive(false);
            objMsg3.SetActive(false);
        }
        else if (type == 2)
        {
            objMsg1.SetActive(false);
            objMsg2.SetActive(true);
            objMsg3.SetActive(false);
        }
        else if (type == 3)
        {
            objMsg1.SetActive(false);
            objMsg2.SetActive(false);
            objMsg3.SetActive(true);
        }
        Show(true);
    }

    public void OnButtonClick(GameObject go)
    {
        string str = go.name;

        // Result codes: btnYES1 → 0, btnYES2 → 1, btnCancel → 2. Any other button reports nothing
        // but still closes the notice.
        if (str == "btnYES1")
        {
            if (_resultHandle != null)
            {
                _resultHandle(0);
            }
        }
        else if (str == "btnYES2")
        {
            if (_resultHandle != null)
            {
                _resultHandle(1);
            }
        }
        else if (str == "btnCancel")
        {
            if (_resultHandle != null)
            {
                _resultHandle(2);
            }
        }
        Show(false);
        // Cleared after the call, so each handle runs at most once.
        _resultHandle = null;
    }

    public delegate void ResultHandle(int result);
}
