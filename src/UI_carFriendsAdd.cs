/*
 * Shows the add-friend screen, with an ID input box and a friend info panel whose widgets are
 * collected into one oneFriend holder at start. The panel is hidden each time the screen opens.
 * Return hides this screen and opens the friends list again, and the "mainReturn" listener is only
 * attached while the screen is shown.
 */
using UnityEngine;
using System;
using Msg;

public class UI_carFriendsAdd : CRBaseUI
{
    public static UI_carFriendsAdd instance;
    private UIInput InputID;


    /// <summary>
    /// The field has the same name as its type; it holds the single info panel, whose widgets sit
    /// directly under "FriendInfo" rather than under a row.
    /// </summary>
    private oneFriend oneFriend = new oneFriend();

    //加载完成初始化
    public override void OnStart()
    {
        instance = this;
        InputID = transform.Find("Input").GetComponent<UIInput>();
        oneFriend.objFriend = transform.Find("FriendInfo").gameObject;
        oneFriend.icoHead = oneFriend.objFriend.transform.Find("HeadIco").GetComponent<UISprite>();
        oneFriend.labVip = oneFriend.objFriend.transform.Find("VIPNum").GetComponent<UILabel>();
        oneFriend.labName = oneFriend.objFriend.transform.Find("FriendName").GetComponent<UILabel>();
        oneFriend.labLv = oneFriend.objFriend.transform.Find("LVNum").GetComponent<UILabel>();
        oneFriend.icoTier = oneFriend.objFriend.transform.Find("TNum").GetComponent<UISprite>();
        oneFriend.icoCar = oneFriend.objFriend.transform.Find("carIco").GetComponent<UISprite>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            // Attached on show and removed on hide, so Return only acts while this screen is
            // visible.
            Messenger.AddListener("mainReturn", OnReturn);
            InitStart();
        }
        else
        {
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
        }
    }

    private void OnReturn()
    {
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carFriends");
    }

    private void InitStart()
    {
        oneFriend.objFriend.SetActive(false);
    }


    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnSearch")
        {
            // The input text is trimmed and parsed as an integer id.
            int vuleID = int.Parse(InputID.value.Trim());
        }
    }


    public void SetValue()
    {
    }


}
