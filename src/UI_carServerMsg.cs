/*
 * Shows server broadcast messages one at a time in a banner, taking higher priority messages
 * first. PacketProc decodes ID_BroadCast packets and passes them to pushmsg. pushmsg colors the
 * text, appends it to one of three queues, and starts playback if the panel is hidden. playnext
 * waits one second, takes the next message and calls Play. Update then opens the banner over a
 * quarter second, and WaitTime holds it for two seconds before asking for the next message. When
 * all queues are empty the panel hides, and the next push restarts the cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using VALDENOR.Car;
using Msg;
using System.IO;

public class UI_carServerMsg : CRBaseUI
{
    public static UI_carServerMsg instance;

    GameObject objShowMsg;
    UILabel labMsg;

    //链表 0低 1中 2高 优先级高的先显示
    string lowColor = "ffffff";
    string norColor = "00ff00";
    string highColor = "ff0000";
    /// <summary>
    /// First-in, first-out queues. Each holds text already wrapped in an NGUI color tag, such as
    /// "[ff0000]text[-]".
    /// </summary>
    System.Collections.ArrayList m_msg_low = new System.Collections.ArrayList();
    System.Collections.ArrayList m_msg_normal = new System.Collections.ArrayList();
    System.Collections.ArrayList m_msg_high = new System.Collections.ArrayList();

    /// <summary>
    /// _isplaying is true from Play until WaitTime ends, which keeps callWhenFinished from starting
    /// a second playnext. isPlay is true only while Update is opening the banner.
    /// </summary>
    bool _isplaying = false;
    float passTime;
    bool isPlay;


    public override void OnStart()
    {
        instance = this;
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);

        objShowMsg = transform.Find("Panel").gameObject;
        labMsg = transform.Find("Panel/labMsg").GetComponent<UILabel>();
        labMsg.text = string.Empty;
    }

    void OnDestroy()
    {
        // The network manager may already be gone. In that case the handler is not removed.
        if (NetworkMgr.instance)
        {
            NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
        }
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }


    protected virtual void PacketProc(int id, Stream body)
    {
        MsgId msgId = (MsgId)id;
        switch (msgId)
        {
            case MsgId.ID_BroadCast:
                BroadCast b = new BroadCast();
                BroadCast.Deserialize(body, b);
                // Server priority starts at 1: priority 1 becomes 0 (low) and 3 becomes 2 (high).
                pushmsg(b.Msg, (int)b.Priority - 1);
                break;
        }
    }


    public void pushmsg(string str, int prio)
    {
        // Null text and priorities above 2 are dropped. Only 0, 1 and 2 reach a queue.
        if (str == null || prio > 2)
        {
            return;
        }
        if (prio == 0)
        {
            m_msg_low.Add("[" + lowColor + "]" + str + "[-]");
        }
        else if (prio == 1)
        {
            m_msg_normal.Add("[" + norColor + "]" + str + "[-]");
        }
        else if (prio == 2)
        {
            m_msg_high.Add("[" + highColor + "]" + str + "[-]");
        }
        // Playback starts here only when the panel is hidden. Otherwise the cycle already running
        // picks up the new message.
        if (!isShow())
        {
            Show(true); callWhenFinished();
        }
    }

    private string popmsg()
    {
        string popstr;
        // High is checked before normal and low, and within each queue the oldest message comes
        // first.
        if (m_msg_high.Count > 0)
        {
            popstr = (string)m_msg_high[0];
            m_msg_high.RemoveAt(0);
            return popstr;
        }
        if (m_msg_normal.Count > 0)
        {
            popstr = (string)m_msg_normal[0];
            m_msg_normal.RemoveAt(0);
            return popstr;
        }
        if (m_msg_low.Count > 0)
        {
            popstr = (string)m_msg_low[0];
            m_msg_low.RemoveAt(0);
            return popstr;
        }
        return null;
    }

    public void callWhenFinished()
    {
        if (!_isplaying) StartCoroutine(playnext());
    }


    public void Play()
    {
        _isplaying = true;   
        objShowMsg.transform.localScale = new Vector3(1, 0, 1); 
        isPlay = true;
    }

    void Update()
    {
        if (_isplaying && isPlay)
        {
            passTime += Time.deltaTime;
            if (passTime < 0.25f)
            {
                // The banner scales from 0 to full height over 0.25 s; at 0.1 s, scaleY is 0.4.
                float scaleY = passTime*4.0f;
                objShowMsg.transform.localScale = new Vector3(1, scaleY, 1); 
                return;
            }
            else
            {
                objShowMsg.transform.localScale = new Vector3(1, 1, 1); 
                isPlay = false;
                StartCoroutine(WaitTime());
            }
        }        
    }

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(2f);
        // passTime is reset here so that the next Play opens the banner from zero again.
        passTime = 0;
        _isplaying = false;
        callWhenFinished();
    }

    IEnumerator playnext()
    {
        yield return new WaitForSeconds(1f);
        labMsg.text = string.Empty;

        string str = popmsg();
        if (str == null)
        {
            Show(false);
        }
        else
        {
            labMsg.text = str;
            Play();
        }
    }
}
