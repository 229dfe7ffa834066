/*
 * Mirrors the player's mailbox in mailDic, keyed by mail ID, and keeps the unread count and the
 * main-screen mail indicator in line with it. The full list packet adds unknown mails and marks
 * the list as loaded, so ShowUI stops requesting it again. Single-mail packets either add a mail
 * or, under set conditions, replace a cached one, then update the mail window. Delete packets
 * remove entries and recount. Send methods only issue requests; the dictionary changes when the
 * server answers through PacketProc.
 */
using UnityEngine;

using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using Msg;
using System.Collections.Generic;

public class CRMailManager : MonoBehaviour {
    
    public static CRMailManager instance;
    public Dictionary<uint, Mail> mailDic = new Dictionary<uint, Msg.Mail>();
    /// <summary>
    /// Count of mails with State 1. RefreshMainState and GetMailUnReadNum recompute it from
    /// mailDic, and an unread packet sets it directly.
    /// </summary>
    public int mailUnread;
    /// <summary>
    /// Set once the full list has arrived; nothing here sets it back to false.
    /// </summary>
    private bool  isLoadMailList = false;
    List<uint> select;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start () {
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}

    protected virtual void PacketProc(int id, Stream body)
    {
        switch ((Msg.MsgId)id)
        { 

            case Msg.MsgId.ID_Mails:
                Debuger.Log("ID_Mails  : ");
                Msg.Mails mails = Msg.Mails.Deserialize(body);
                foreach (Msg.Mail mail in mails.Maillist)
                {
                    Debuger.Log("server mail state is : " + mail.State);
                    Debuger.Log("server mail isGoodExit is : " + mail.IsGoodsExist);
                    // Only new IDs are added; a mail already cached is not replaced by the list
                    // version.
                    if (!mailDic.ContainsKey(mail.Id))
                    {
                        mailDic[mail.Id] = mail;
                    }
                  
                }
                isLoadMailList = true;

                // The broadcast happens only when the event name has an entry in Messenger's
                // table.
                if (Messenger.eventTable.ContainsKey("UI_carMail_Refresh"))
                {
                    Messenger.Broadcast("UI_carMail_Refresh");
                }
                 
                break;

            case Msg.MsgId.ID_Mail:
                Debuger.Log("ID_Mail");
                Msg.Mail newMail = Msg.Mail.Deserialize(body);
                Debuger.Log("#############   is good exit : " + newMail.IsGoodsExist);
                DealMailObject(newMail);
                break;

            case Msg.MsgId.ID_MailUnread:
                Msg.MailUnread unreadNum = new MailUnread();
                unreadNum = MailUnread.Deserialize(body);
                // The server count overwrites the local value without touching the indicator; the
                // next RefreshMainState recount replaces it.
                mailUnread = (int)(unreadNum.Num);
                Debuger.Log("**********************>>>>>>>>ID_MailUnread  : " + mailUnread);
                break;
            case Msg.MsgId.ID_DelMails:
                Msg.DelMails delMails = DelMails.Deserialize(body);
                DeleteMails(delMails.Mailids);
                // Runs after DeleteMails, which has already recounted and set the indicator, so
                // the same value is set again.
                UI_carMain.instance.SetMailState(mailUnread);
                break;

        }
    }
    /// <summary>
    /// Removing an ID that is not cached does nothing; the window refresh and recount still run.
    /// </summary>
    void DeleteMails(List<uint> mailList)
    {
        foreach (uint id in mailList)
        {
            mailDic.Remove(id);
        }
        if (UI_carMail.instance.isShow())
        {
            UI_carMail.instance.Refresh();
        }
        RefreshMainState();
    }

    void DealMailObject(Msg.Mail mail)
    {
        // A new mail is cached and the list listeners are told. A known mail is replaced only when
        // the cached copy has no content yet, or when its goods flag goes from true to false; in
        // both cases the window shows the incoming copy.
        if (!mailDic.ContainsKey(mail.Id))
        {
            
            mailDic[mail.Id] = mail;
            Debuger.Log("the new mail id is : " + mail.Id);
            Debuger.Log("the new mail state is : " + mail.State);
            Debuger.Log("the new mail isGoodExit is : " + mail.IsGoodsExist);
            Debuger.Log("context length is : " + mail.Content);

            if (Messenger.eventTable.ContainsKey("UI_carMail_Refresh"))
            {
                Messenger.Broadcast("UI_carMail_Refresh");
            }
        }
        else
        {
            if (string.IsNullOrEmpty(mailDic[mail.Id].Content))
            {
                mailDic[mail.Id] = mail;
            }
            else if (mailDic[mail.Id].IsGoodsExist && !mail.IsGoodsExist)
            {
                Debuger.Log("###get mail items");
                mailDic[mail.Id] = mail;
            }
            // Uses the incoming mail even when the cache kept the older copy.
            UI_carMail.instance.RefreshOneMail(mail);
            UI_carMail.instance.SetMailData(mail);
        }
        RefreshMainState();
    }

    public void RefreshMainState()
    {
        // A full recount rather than an incremental one: three cached mails with states 1, 2, 1
        // give 2.
        mailUnread = 0;
        foreach (Mail one in mailDic.Values)
        {
            if (one.State == 1)
            {
                mailUnread += 1;
            }
        }
        UI_carMain.instance.SetMailState(mailUnread);
    }

    public void ShowUI()
    {
        if (!isLoadMailList)
        {
            SendMailsRequest();
        }
    
    }
    public void SendMailsRequest()
    {
        NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_Mails);
    }
    public void SendReadMail(uint id)
    {
        Debuger.Log("Request server to Read Mail");
        NetworkMgr.m_pSend.SEND_ReadMail(id);
    }
    public void SendGetMailItems(uint id)
    {
        NetworkMgr.m_pSend.SEND_GetMailGoods(id);
    }

    public void SendDeleteRequest(List<uint> deleteList)
    {
        Debuger.Log("select list count : " + deleteList.Count);
        NetworkMgr.m_pSend.SEND_DelMails(deleteList);
    }
    public void SendClearReadedReqeust(List<uint> readedList)
    {
        List<uint> deleteList = new List<uint>();
        int readedListCount = readedList.Count;
        for (int i = 0; i < readedListCount; i++)
        {
            // Selects only mails with no goods and State 2. Every ID must be in mailDic, or the
            // indexer throws KeyNotFoundException.
            if (!mailDic[readedList[i]].IsGoodsExist && mailDic[readedList[i]].State == 2)
            {
                deleteList.Add(readedList[i]);
            }
            
        }
        // No request is sent when no mail qualifies.
        if (deleteList.Count>0)
        {
            NetworkMgr.m_pSend.SEND_DelMails(deleteList);
        }
    }
    bool CheckGift(Mail mail)
    {
        // A gift needs at least one non-zero goods ID and at least one non-zero count. The two
        // checks are independent, so an ID in slot 1 and a count in slot 2 still pass.
        if (mail.Goods1Id == 0 && mail.Goods2Id == 0 && mail.Goods3Id == 0 && mail.Goods4Id == 0)
        {
            return false;
        }
        if (mail.Goods1Num == 0 && mail.Goods2Num == 0 && mail.Goods3Num == 0 && mail.Goods4Num == 0)
        {
            return false;
        }
        return true;
    }

    public void GetMailUnReadNum()
    {
        int num = 0;
        foreach (Mail one in mailDic.Values)
        {
            if (one.State == 1)
            {
                num += 1;
            }
        }
        // Same count as RefreshMainState, but the main-screen indicator is left as it is.
        mailUnread = num;
    }

 }
