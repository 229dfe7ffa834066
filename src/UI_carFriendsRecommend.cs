/*
 * Shows up to five recommended players from the friend manager's recommendation list and lets the
 * player add one of them or all of them as friends. Each row shows the player's VIP level, name,
 * level, tier and car. OnStart caches the five row widgets once. SetValue rebuilds the list of IDs
 * and refreshes the rows; it runs when the panel is shown and on every "UpFriend" message while
 * the panel is visible. recomFrdID ties each row position to a player ID, and the per-row add
 * button relies on that link.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_carFriendsRecommend : CRBaseUI
{
    public static UI_carFriendsRecommend instance;

    /// <summary>
    /// Widgets of one row's add button: the clickable button and two icons. SetValue enables
    /// exactly one icon to show whether the player is already a friend.
    /// </summary>
    public struct addButton
    {
        public UIButton btnAdd;
        public UISprite icoAdd;
        public UISprite icoAdded;
    }


    /// <summary>
    /// Row widgets and add buttons share index i, so row i and button i describe the same
    /// recommended player.
    /// </summary>
    addButton[] allAddBtn = new addButton[5];
    oneFriend[] recommendFriend = new oneFriend[5];
    /// <summary>
    /// Recommended player IDs in the order RecomList enumerates its keys; index i is the player
    /// shown in row i.
    /// </summary>
    List<uint> recomFrdID = new List<uint>();



    public override void OnStart()
    {
        instance = this;
        for (int i = 0; i < 5; i++)
        {
            oneFriend frd = new oneFriend();
            // Rows are found as Recommend01 to Recommend05, and OnButtonClick parses this
            // two-digit name back to find the row's player.
            frd.objFriend = transform.Find("List/Recommend0" + (i + 1)).gameObject;
            frd.icoHead = frd.objFriend.transform.Find("FriendInfo/HeadIco").GetComponent<UISprite>();
            frd.labVip = frd.objFriend.transform.Find("FriendInfo/VIPNum").GetComponent<UILabel>();
            frd.labName = frd.objFriend.transform.Find("FriendInfo/FriendName").GetComponent<UILabel>();
            frd.labLv = frd.objFriend.transform.Find("FriendInfo/LVNum").GetComponent<UILabel>();
            frd.icoTier = frd.objFriend.transform.Find("FriendInfo/TNum").GetComponent<UISprite>();
            frd.icoCar = frd.objFriend.transform.Find("FriendInfo/carIco").GetComponent<UISprite>();
            recommendFriend[i] = frd;

            addButton button = new addButton();
            button.btnAdd = frd.objFriend.transform.Find("btnAdd").GetComponent<UIButton>();
            button.icoAdd = button.btnAdd.transform.Find("Add").GetComponent<UISprite>();
            button.icoAdded = button.btnAdd.transform.Find("Added").GetComponent<UISprite>();
            allAddBtn[i] = button;
        }
    }

    /// <summary>
    /// Copies the current recommendation keys, so rows and clicks index the same snapshot until the
    /// next refresh.
    /// </summary>
    public void SetRecom()
    {
        recomFrdID.Clear();
        foreach (uint key in CRFriendManager.RecomList.Keys)
        {
            recomFrdID.Add(key);
        }
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow == true)
        {
            SetValue();
            // Listeners are attached only while the panel is shown, so the return and
            // friend-update messages reach it only when it is open. Hiding removes them, checking
            // the event table first.
            Messenger.AddListener("mainReturn", OnReturn);
            Messenger.AddListener("UpFriend", UpFriend);
        }
        else
        {
            if (Messenger.eventTable.ContainsKey("mainReturn"))
                Messenger.RemoveListener("mainReturn", OnReturn);
            if (Messenger.eventTable.ContainsKey("UpFriend"))
                Messenger.RemoveListener("UpFriend", UpFriend);
        }
    }

    void OnReturn()
    {
        Show(false);
        // Going back closes this panel and reopens the main friends panel.
        CRUIManager.instance.Show2DUI("UI_carFriends");
    }

    void UpFriend()
    {
        SetValue();
    }

    public void SetValue()
    {
        // The ID list is rebuilt first because the rows below index into it. With 3
        // recommendations, rows 0 to 2 are filled and rows 3 and 4 are hidden.
        SetRecom();
        for (int i = 0; i < 5; i++)
        {
            if (i < recomFrdID.Count)
            {
                uint nid = recomFrdID[i];
                Msg.MsgFriend frd = CRFriendManager.RecomList[nid];
                recommendFriend[i].objFriend.SetActive(true);
                // The head sprite is cleared rather than set from the player data.
                recommendFriend[i].icoHead.spriteName = string.Empty;
                recommendFriend[i].labVip.text = frd.Vip + string.Empty;
                recommendFriend[i].labName.text = frd.Name;
                recommendFriend[i].labLv.text = frd.Lv + string.Empty;
                recommendFriend[i].icoTier.spriteName = "t" + frd.Tier;
                uint carid = frd.Carid;
                CRUIManager.instance.setSpriteIco(recommendFriend[i].icoCar, "Atlas_Cars", carid.ToString());

                // A player who is already a friend gets a disabled button showing the added icon,
                // so no request can be sent from that row.
                if (CRFriendManager.FriendList.ContainsKey(nid))//是否是好友
                {
                    allAddBtn[i].btnAdd.collider.enabled = false;
                    allAddBtn[i].icoAdd.enabled = false;
                    allAddBtn[i].icoAdded.enabled = true;
                }
                else
                {
                    allAddBtn[i].btnAdd.collider.enabled = true;
                    allAddBtn[i].icoAdd.enabled = true;
                    allAddBtn[i].icoAdded.enabled = false;
                }
            }
            else
            {
                recommendFriend[i].objFriend.SetActive(false);
            }
        }
    }
    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnAddOnce")//一键添加
        {
            // Only recommended players not already in the friend list are collected, and all of
            // them go out in a single request.
            List<uint> idlist = new List<uint>();
            foreach (uint key in CRFriendManager.RecomList.Keys)
            {
                if (!CRFriendManager.FriendList.ContainsKey(key))//是否是好友
                {
                    print("@addallfrd==============>iid=" + key);
                    idlist.Add(key);
                }
            }
            NetworkMgr.m_pSend.SEND_CG_REQ_ADDALLFRIEND(idlist);

        }
        else if (name == "btnAdd")
        {
            string parentname = go.transform.parent.name;
            int nid = 0;
            // The row index comes from the button's parent name: "Recommend03" gives 3, which
            // selects recomFrdID[2].
            if (parentname.Contains("Recommend0"))
            {
                nid = int.Parse(parentname.Replace("Recommend0", string.Empty));
                uint nowID = recomFrdID[nid - 1];
                print("##----------------->nowID=" + nowID);
                NetworkMgr.m_pSend.SEND_CG_REQ_ADDFRIEND(nowID);
            }
        }
    }

}
