/*
 * Shows the achievement screen: four category tabs, a list of achievements for the selected
 * category, per-category and overall completion counts, and buttons to claim rewards one at a time
 * or all at once. Show(true) loads base data once, then refreshAll runs refreshMainCnt (counts and
 * red-dot badges) and RefreshData (tab highlight, then the list). The selected category lives in
 * mainType (1 to 4) and picks both the highlighted tab and the ID list in nTypeAchive that
 * SetModels renders. List rows are named after their achievement ID, which is how OnButtonClick
 * and RefreshTemplate find the ID again; getID carries the last claimed ID between those two
 * calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class UI_carAchieve : CRBaseUI
{
    static public UI_carAchieve instance;
    /// <summary>
    /// Category index from 1 to 4; it is used as a key into CRAchiveManager.typeAchives and, minus
    /// one, as an index into achTypeBtn.
    /// </summary>
    private uint mainType=1;
    private UIGrid mPanel;//创建成就类型栏界面的父节点

    /// <summary>
    /// Tab buttons in category order, so position 0 belongs to mainType 1, and so on up to position
    /// 3 for mainType 4.
    /// </summary>
    private List<GameObject> achTypeBtn;
    private GameObject template;
    private UILabel lblCurTypePoint;
    private UILabel lblTotalPoint;
    private UIButton btnGetAll;
    private UISlider totalSlider;

    /// <summary>
    /// Set after the first Show(true) so the base achievement data is requested only once for this
    /// instance.
    /// </summary>
    public bool bload;

    /// <summary>
    /// ID list for the current category; SetChooseButton replaces it and SetModels walks it.
    /// </summary>
    private List<ObscuredUInt> nTypeAchive;

    /// <summary>
    /// Set by SetModels when any listed achievement has reward state 1, and used to enable or
    /// disable the claim-all button.
    /// </summary>
    private bool isShowAllGet;
    uint getID;//选中领取的成就ID

    public override void OnStart()
    {
        instance = this;
        groupID = 5;
        Init();
    }

    void Init()
    {
        nTypeAchive = new List<ObscuredUInt>();
        achTypeBtn = new List<GameObject>();

        mPanel = transform.FindChild("PanelView/ScrollView/UIGrid").GetComponent<UIGrid>();

        achTypeBtn.Add(transform.FindChild("btnBisai").gameObject);
        achTypeBtn.Add(transform.FindChild("btnChexing").gameObject);
        achTypeBtn.Add(transform.FindChild("btnGaizhuang").gameObject);
        achTypeBtn.Add(transform.FindChild("btnZonghe").gameObject);

        template = transform.FindChild("PanelView/template").gameObject;

        lblCurTypePoint = transform.FindChild("PanelT/currentTyp").GetComponent<UILabel>();
        lblTotalPoint = transform.FindChild("PanelT/LabelNum").GetComponent<UILabel>();
        btnGetAll = transform.FindChild("PanelT/btnOnceDone").GetComponent<UIButton>();
        totalSlider = transform.FindChild("PanelT/ProgressBar").GetComponent<UISlider>();
    }
    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            // Added on every show and removed on hide, so showing twice without hiding in between
            // would register OnReturn twice.
            Messenger.AddListener("mainReturn", OnReturn);

            if(!bload)
            {
                //读基本数据
                CRAchiveManager.instance.AllBaseAchive();
                bload = true;
            }

            //刷新数据
            refreshAll();
        }
        else
        {
            // Rows are destroyed on hide, so the next SetModels builds them again from the
            // template.
            ClearModel();
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
        }
    }

    //刷新所有
    public void refreshAll()
    {
        // Skipped while hidden, so server updates that call this do not rebuild an invisible list.
        if (isShow())
        {
            refreshMainCnt();
            RefreshData();
        }
    }

    //刷新数据
    public void RefreshData()
    {
        //刷新按钮
        SetChooseButton();
        //刷新模型
        SetModels();
    }

    //刷新按钮
    public void SetChooseButton()
    {
        // Every tab is reset to the normal look first, so only the current category's tab ends up
        // pressed.
        foreach (GameObject mb in achTypeBtn)
        {
            mb.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            mb.GetComponent<UIButton>().normalSprite = "lj_biaoqianye_skip_zc";
        }
        achTypeBtn[(int)mainType - 1].GetComponent<UIButton>().SetState(UIButtonColor.State.Pressed, true);
        achTypeBtn[(int)mainType - 1].GetComponent<UIButton>().normalSprite = "lj_biaoqianye_skip_ax";

        nTypeAchive = CRAchiveManager.typeAchives[mainType];
    }

    //刷新模型
    public void SetModels()
    {
        // Rows are reused by position: row i of the grid is filled if it exists, otherwise a new
        // copy of the template is added. Rows past the end of the ID list are hidden afterwards
        // rather than destroyed.
        isShowAllGet = false;
        for (int i = 0; i < nTypeAchive.Count; i++)
        {
            uint nID = (uint)nTypeAchive[i];
            GameObject model;
            if (i < mPanel.GetChildList().size)
            {
                model = mPanel.GetChildList()[i].gameObject;
            }
            else
            {
                model = NGUITools.AddChild(mPanel.gameObject, template);
            }
            CRConfigManager.AchiveInfo achive = CRConfigManager.mAchives[nID];
            model.SetActive(true);
            // The row name is the achievement ID; btnGet clicks parse it back from the button's
            // parent and RefreshTemplate finds the row by it.
            model.name = nID.ToString();

            model.transform.FindChild("labName").GetComponent<UILabel>().text = achive.aName;
            model.transform.FindChild("labInfo").GetComponent<UILabel>().text = achive.aInfo;
            model.transform.FindChild("labAchNum").GetComponent<UILabel>().text = "+" + achive.aPoint;
            model.transform.FindChild("labItemNum").GetComponent<UILabel>().text = "x" + achive.aItemNum;

            //物品图标
            UISprite icoItem = model.transform.FindChild("IcoItem").GetComponent<UISprite>();
            string itemIco = CRConfigManager.cfg_item[achive.aItemID].ico + "_zc";
            icoItem.spriteName = itemIco;

            // Reward state 3 shows the claimed look and disables the button, 1 enables it and
            // allows claim-all, 2 shows the not-done look and disables it; an ID with no reward
            // entry keeps whatever the reused row last showed.
            if (CRAchiveManager.AchiveReward.ContainsKey(nID))
            {
                UIButton btnGet = model.transform.Find("btnGet").GetComponent<UIButton>();
                if ((int)CRAchiveManager.AchiveReward[nID] == 3)//已领取
                {
                    btnGet.gameObject.transform.FindChild("btnIco").GetComponent<UISprite>().spriteName = "lj_cj_yilingqu";
                    btnGet.collider.enabled = false;
                    btnGet.SetState(UIButtonColor.State.Disabled, true);
                }
                else if ((int)CRAchiveManager.AchiveReward[nID] == 1)
                {
                    btnGet.gameObject.transform.FindChild("btnIco").GetComponent<UISprite>().spriteName = "lj_cj_lingqu";
                    btnGet.SetState(UIButtonColor.State.Normal, true);
                    btnGet.collider.enabled = true;
                    isShowAllGet = true;
                }
                else if ((int)CRAchiveManager.AchiveReward[nID] == 2)
                {
                    btnGet.gameObject.transform.FindChild("btnIco").GetComponent<UISprite>().spriteName = "lj_cj_weidacheng";
                    btnGet.collider.enabled = false;
                    btnGet.SetState(UIButtonColor.State.Disabled, true);
                }
            }

            //计算成就完成数
            uint count = 0;
            if (CRAchiveManager.AchiveInfo.ContainsKey(achive.aEType) && CRAchiveManager.AchiveInfo[achive.aEType].ContainsKey(achive.aEID))
            {
                count = CRAchiveManager.AchiveInfo[achive.aEType][achive.aEID];
            }
            uint tmptype = (uint)achive.aEType;
            string typeImg = CRConfigManager.mAchiveTypeImg[tmptype];
            model.transform.Find("IcoType").GetComponent<UISprite>().spriteName = typeImg.Trim();
            // Once the target is reached the counter text is swapped for the done icon; for
            // example 3 of a target of 10 shows "3/10".
            if (count >= achive.aENum)
            {
                model.transform.Find("lblCount").GetComponent<UILabel>().gameObject.SetActive(false);
                model.transform.Find("okIco").GetComponent<UISprite>().gameObject.SetActive(true);
            }
            else
            {
                model.transform.Find("lblCount").GetComponent<UILabel>().gameObject.SetActive(true);
                model.transform.Find("lblCount").GetComponent<UILabel>().text = count + "/" + achive.aENum;
                model.transform.Find("okIco").GetComponent<UISprite>().gameObject.SetActive(false);
            }

            float v;
            // Fraction of the target, e.g. 3 / 10 gives 0.3 on the row's progress bar.
            v = (float)(count) / ((float)achive.aENum);
            model.transform.Find("ProgressBar").GetComponent<UISlider>().value = v;
        }

        for (int i = nTypeAchive.Count; i < mPanel.GetChildList().size; i++)
        {
            mPanel.GetChildList()[i].gameObject.SetActive(false);
        }

        // Reposition lays out the grid after rows were shown or hidden, and the scroll view is
        // reset to its start.
        mPanel.Reposition();
        transform.FindChild("PanelView/ScrollView").GetComponent<UIScrollView>().ResetPosition();
        if (isShowAllGet)
        {
            btnGetAll.collider.enabled = true;
            btnGetAll.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            btnGetAll.collider.enabled = false;
            btnGetAll.SetState(UIButtonColor.State.Disabled, true);
        }
    }


    //刷新主类型列表成就完成总数
    public void refreshMainCnt()
    {
        int i = 0;
        int j = 0;
        // Tab cnt (0-based) pairs cntMainFinished[cnt] with typeAchives[cnt + 1]; the sums give
        // the overall figures. For example finished 2, 3, 0, 1 out of 10, 8, 5, 7 shows "6/30" and
        // sets the slider to 0.2.
        for (int cnt = 0; cnt < achTypeBtn.Count; cnt++)
        {
            UILabel labNum = achTypeBtn[cnt].transform.FindChild("labNum").GetComponent<UILabel>();
            labNum.text = "(" + CRAchiveManager.cntMainFinished[cnt] + "/" + CRAchiveManager.typeAchives[(uint)(cnt + 1)].Count + ")";
            i += (int)CRAchiveManager.cntMainFinished[cnt];
            j += CRAchiveManager.typeAchives[(uint)(cnt + 1)].Count;
        }
        lblTotalPoint.text = i + "/" + j;
        lblCurTypePoint.text = CRAchiveManager.mypoint.ToString();
        totalSlider.value = (float)i / (float)j;
        CheckTipNum();
    }
    /// <summary>
    /// 红点提示
    /// 
    /// </summary>
    public void CheckTipNum()
    {

        Dictionary<ObscuredUInt, List<ObscuredUInt>> typeAchives = CRAchiveManager.typeAchives;
        Dictionary<ObscuredUInt, ObscuredInt> achiveReward = CRAchiveManager.AchiveReward;

        // For each of the four categories, counts the achievements whose reward state is 1 and
        // shows that count as a badge on the tab, hiding the badge when it is zero. Every listed
        // ID needs a reward entry, since a missing key makes the dictionary indexer throw
        // KeyNotFoundException.
        for(uint i = 0;i<4;i++)
        {
            List<ObscuredUInt> mTyAch = typeAchives[i + 1];
            int num = 0;
            GameObject mAchBtn = achTypeBtn[(int)i];

            foreach (uint mAchID in mTyAch)
            {
                if((int)achiveReward[mAchID]==1)
                {
                    num++;
                }
            }

            if(num>0)
            {
                mAchBtn.transform.FindChild("NumObj/labelNum").GetComponent<UILabel>().text = num.ToString();
                mAchBtn.transform.FindChild("NumObj").gameObject.SetActive(true);
            }
            else
            {
                mAchBtn.transform.FindChild("NumObj").gameObject.SetActive(false);
            }
        }
    }


    public void OnButtonClick(GameObject go)
    {
        string t = go.name;
        if (t == "btnBisai")
        {
            mainType = 1;
            RefreshData();
        }
        else if (t == "btnChexing")
        {
            mainType = 2;
            RefreshData();
        }
        else if (t == "btnGaizhuang")
        {
            mainType = 3;
            RefreshData();
        }
        else if (t == "btnZonghe")
        {
            mainType = 4;
            RefreshData();
        }
        else if (t == "btnGet")
        {
            // The row that holds the button is named after the achievement ID in SetModels.
            getID = uint.Parse(go.transform.parent.name);
            Debuger.Log(getID);
            // A request is only sent for state 1; after it is sent the button is disabled right
            // away and stays that way until the list is rebuilt.
            if ((int)CRAchiveManager.AchiveReward[getID] == 1)
            {
                //领取奖励
                print("Send Get Achieve Data Request");
                NetworkMgr.m_pSend.SEND_CG_REQ_ACHIVEMENT(getID);
                UI_FinishMsg.instance.SetValue(238);

                go.GetComponent<UIButton>().collider.enabled = false;
                go.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            }
        }
        else if (t == "btnOnceDone")
        {
            print("Send All Achieve Data Request");
            // The list is passed on to SendGetAllCanAchieves even when it is empty.
            List<uint> nGells = CRAchiveManager.instance.GetAllCanAchieves();
            if (nGells.Count > 0)
            {
                //一键完成多个请求客户端进行连续发协议，造成断开现象，现已更改为点击完成一个服务端发送下一个
            }
            CRAchiveManager.instance.SendGetAllCanAchieves(nGells);
        }
    }

    //更新该成就显示状态
    public void RefreshTemplate()
    {
        // Uses getID from the last btnGet click to find the row by name and give it the claimed
        // look; it only works while that row exists in the grid.
        GameObject tmpObj = mPanel.gameObject.transform.FindChild(getID.ToString()).gameObject;
        tmpObj.transform.FindChild("btnGet").GetComponent<UIButton>().collider.enabled = false;
        tmpObj.transform.FindChild("btnGet").GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
        tmpObj.transform.FindChild("btnGet/btnIco").GetComponent<UISprite>().spriteName = "lj_cj_yilingqu";
    }

    public void OnReturn()
    {
        Show(false);
        UI_carMain.instance.ShowType(1);
    }

    //清除成就列表项
    public void ClearModel()
    {
        Debuger.Log("clear models");
        // GetComponentsInChildren also returns the grid's own transform, so the name check keeps
        // the grid and destroys everything beneath it.
        Transform[] child = mPanel.gameObject.transform.GetComponentsInChildren<Transform>();
        int i = 0, length = child.Length;
        for (; i < length; i++)
        {
            if (child[i].gameObject.name != "UIGrid")
                Destroy(child[i].gameObject);
        }
    }
}
