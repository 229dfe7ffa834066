/*
 * Builds the friends list from CRFriendManager.FriendList. Each build destroys the old rows, takes
 * a snapshot of the friend ids, clones a hidden template once per id under the grid and fills the
 * cloned widgets. Each row is named "friend" plus the id so its delete and gift buttons can read
 * the id back from their parent's name. The return and "delFriend" listeners are attached on show
 * and removed on hide, and a "delFriend" message rebuilds the whole list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Msg;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Widget references for one friend row; UI_carFriendsAdd uses it for its single info panel too.
/// </summary>
public class oneFriend
{
    public GameObject objFriend;
    public UISprite icoHead;
    public UILabel labVip;
    public UILabel labName;
    public UILabel labLv;
    public UISprite icoTier;
    public UISprite icoCar;
    public UIButton btnSend;
}

public class UI_carFriends : CRBaseUI
{
    public static UI_carFriends instance;
    private UIGrid uiGrid;
    private GameObject template;
    private UISlider sldBar;

    /// <summary>
    /// Kept in step with nowFriendID, so Friends[i] shows the friend with id nowFriendID[i].
    /// </summary>
    private List<oneFriend> Friends = new List<oneFriend>();
    private List<uint> nowFriendID = new List<uint>();
    /// <summary>
    /// Number of rows to create; SetCount sets it to the friend count.
    /// </summary>
    private int temIndex = 4;

    public override void OnStart()
    {
        instance = this;
        uiGrid = transform.Find("Listview/Grid").GetComponent<UIGrid>();
        template = transform.Find("template").gameObject;
        // The template is moved far off screen; only its clones are laid out in the grid.
        template.transform.localPosition = new Vector3(0, 10000f, 0);

        sldBar = transform.Find("sldBar").GetComponent<UISlider>();
    }


    //排序
    public void SetCount()
    {
        ClearAllModel();
        int len = CRFriendManager.FriendList.Count;
        nowFriendID.Clear();
        // The snapshot follows the dictionary's key order, which also sets the order of the rows.
        foreach (var item in CRFriendManager.FriendList.Keys)
        {
            nowFriendID.Add(item);
        }
        temIndex = len;
    }


    public void ClearAllModel()
    {
        // GetComponentInChildren<Transform> returns the grid's own transform, and going through a
        // Transform yields its direct children, so each existing row is destroyed.
        foreach (Transform item in uiGrid.gameObject.GetComponentInChildren<Transform>())
        {
            Destroy(item.gameObject);
        }
    }

    public void InitCreatModel()
    {
        SetCount();
        Friends.Clear();
        for (int i = 0; i < temIndex; i++)
        {
            GameObject thisFriends = NGUITools.AddChild(uiGrid.gameObject, template);
            thisFriends.collider.enabled = true;
            thisFriends.layer = template.layer;
            thisFriends.name = "friend" + nowFriendID[i];
            // Rows are placed 65 units apart, for example the third row at y = -130.
            float y = -65 * i;
            thisFriends.transform.localPosition = new Vector3(0, y, 0);
            oneFriend one = new oneFriend();
            one.objFriend = thisFriends;
            one.icoHead = thisFriends.transform.Find("FriendInfo/HeadIco").GetComponent<UISprite>();
            one.labVip = thisFriends.transform.Find("FriendInfo/VIPNum").GetComponent<UILabel>();
            one.labName = thisFriends.transform.Find("FriendInfo/FriendName").GetComponent<UILabel>();
            one.labLv = thisFriends.transform.Find("FriendInfo/LVNum").GetComponent<UILabel>();
            one.icoTier = thisFriends.transform.Find("FriendInfo/TNum").GetComponent<UISprite>();
            one.icoCar = thisFriends.transform.Find("FriendInfo/carIco").GetComponent<UISprite>();
            Friends.Add(one);
        }
        SetFriends();
        // Invoke with no delay runs the slider reset later rather than straight away, after the
        // new rows are in place.
        Invoke("UpStartPos", 0);
    }

    public void UpStartPos()
    {
        sldBar.enabled = true;
        sldBar.value = 0;
    }

    public void SetFriends()
    {
        for (int i = 0; i < nowFriendID.Count; i++)
        {
            uint index = nowFriendID[i];
            MsgFriend otherPlayer = CRFriendManager.FriendList[index];
            // The head icon is left blank for every friend.
            Friends[i].icoHead.spriteName = string.Empty;
            Friends[i].labVip.text = otherPlayer.Vip + string.Empty;
            Friends[i].labName.text = otherPlayer.Name;
            Friends[i].labLv.text = otherPlayer.Lv + string.Empty;
            Friends[i].icoTier.spriteName = "t" + otherPlayer.Tier;
            uint carId = otherPlayer.Carid;
            // The car icon uses the friend's car id as the sprite name in the "Atlas_Cars" atlas.
            CRUIManager.instance.setSpriteIco(Friends[i].icoCar, "Atlas_Cars", carId.ToString());
        }
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            UI_carMain.instance.ChangeTitle(245);
            InitCreatModel();
            Messenger.AddListener("mainReturn", OnReturn);
            Messenger.AddListener("delFriend", UpFriendList);
        }
        else
        {
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
            if (Messenger.eventTable.ContainsKey("delFriend"))
            {
                Messenger.RemoveListener("delFriend", UpFriendList);
            }
        }
    }

    private void OnReturn()
    {
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain");
    }

    private void UpFriendList()
    {
        InitCreatModel();
    }

    public void OnButtonClick(GameObject go)
    {
        string name = go.name;

        if (name == "btnRecommend")
        {
            Debug.Log("@@--------->MsgId.ID_RecomFrd");

            NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(MsgId.ID_RecomFrd);
            // Sends the recommend-friends request, then hides this screen.
            Show(false);

        }
        else if (name == "btnInfo")
        {
            CRUIManager.instance.Show2DUI("UI_carFriendsRecommend");
            Show(false);
        }
        else if (name == "btnAdd")
        {
            CRUIManager.instance.Show2DUI("UI_carFriendsAdd");
            Show(false);
        }
        else if (name == "btnDelete")
        {
            // The button's parent is a row named "friend<id>", so stripping the prefix gives the
            // friend id to delete.
            string fatherName = go.transform.parent.name;
            if (fatherName.StartsWith("friend"))
            {
                uint myfriend = uint.Parse(fatherName.Replace("friend", string.Empty));
                Debuger.Log("del-------->" + myfriend);
                NetworkMgr.m_pSend.SEND_CG_REQ_DELFRIEND(myfriend);

            }
        }
        else if (name == "btnGive")
        {
            string fatherName = go.transform.parent.name;
            if (fatherName.StartsWith("friend"))
            {
                // Same id lookup as for delete, used here for the gift request.
                uint myfriend = uint.Parse(fatherName.Replace("friend", string.Empty));
                Debuger.Log("give-------->" + myfriend);

                 NetworkMgr.m_pSend.SEND_CG_REQ_GIFTFRIEND(myfriend);
            }
        }
    }

}
