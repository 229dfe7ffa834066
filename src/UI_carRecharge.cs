/*
 * Builds the recharge list. It takes every type 1 entry from the config recharge table, sorts them
 * by number, clones a template row for each one into a grid, and names each row after its number.
 * On a button click it reads the row name back to find the entry, then starts an Android payment
 * through each SDK whose flag is set. While the panel is enabled it listens for "mainReturn",
 * which switches the main screen back and hides this panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class UI_carRecharge : CRBaseUI {

    public static UI_carRecharge instance;
    UIGrid mPanel;
    GameObject template;
    /// <summary>
    /// ShowBaseData fills and sorts this list. SetModels reads the same list again to build rows.
    /// </summary>
    List<CRConfigManager.Recharge> rechargeList;

    public override void OnStart()
    {
        instance = this;
        groupID = 4;
        Init();
    }

    void Init()
    {
        rechargeList = new List<CRConfigManager.Recharge>();
        mPanel = transform.FindChild("ScrollView/UIGrid").GetComponent<UIGrid>();
        template = transform.FindChild("template").gameObject;
        ShowBaseData();
    }

    void ShowBaseData()
    {
        // The list is cleared first so that a repeated call does not add entries twice. Rows
        // already in the grid are not removed here.
        rechargeList.Clear();
        Dictionary<ObscuredUInt, CRConfigManager.Recharge> dic = CRConfigManager.rechargeDic;
        foreach (CRConfigManager.Recharge rech in dic.Values)
        {
            if (rech.type == 1)
                rechargeList.Add(rech);
        }

        Comparison<CRConfigManager.Recharge> callback = CompareData;
        rechargeList.Sort(callback);

        int tCount = rechargeList.Count;
        for (int i = 0; i < tCount; i++)
        {
            CRConfigManager.Recharge recharge = rechargeList[i];
            GameObject child = NGUITools.AddChild(mPanel.gameObject, template);
            // The row name carries the recharge number. OnButtonClick parses it back to use as the
            // dictionary key.
            child.name = recharge.no.ToString();
            child.transform.FindChild("LabelGold").GetComponent<UILabel>().text = recharge.gold.ToString();
            child.transform.FindChild("LabelMoney").GetComponent<UILabel>().text = recharge.moneyRecharge.ToString();
            child.transform.FindChild("bjobj/CoinIco").GetComponent<UISprite>().spriteName = recharge.img.Trim();
            child.transform.FindChild("bjobj/CoinIco").GetComponent<UISprite>().MakePixelPerfect();
        }
        // Reposition lays out the rows just added to the grid.
        mPanel.Reposition();
    }


    public int CompareData(CRConfigManager.Recharge dataA, CRConfigManager.Recharge dataB)
    {
        // Sorts in ascending order of number. For 3 and 5 the result is -2, so 3 comes first.
        return (int)(dataA.no - dataB.no);
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }

    public void SetModels()
    {
        int tCount = rechargeList.Count;
        for (int i = 0; i < tCount; i++)
        {
            CRConfigManager.Recharge recharge = rechargeList[i];
            GameObject child = NGUITools.AddChild(mPanel.gameObject, template);
            child.name = recharge.no.ToString();
            child.transform.FindChild("LabelGold").GetComponent<UILabel>().text = recharge.gold.ToString();
            child.transform.FindChild("LabelMoney").GetComponent<UILabel>().text = recharge.moneyRecharge.ToString();
        }
        mPanel.Reposition();
    }


    public void OnButtonClick(GameObject go)
    {
        // The clicked object sits inside a row, so the row's name, set in ShowBaseData, holds the
        // recharge number.
        string abName = go.transform.parent.name;
        uint iBuyNo = uint.Parse(abName);
        CRConfigManager.Recharge r = CRConfigManager.rechargeDic[iBuyNo];
        Debuger.Log("Gold : " + r.gold);
        Debuger.Log("NeedMoney : " + r.moneyRecharge);
        Debuger.Log("go : " + go.name);

        // The two SDK checks are independent. With both flags set, both payment calls run; off
        // Android, neither runs.
        if (Application.platform == RuntimePlatform.Android && CRGameStart.instance.useAnySDK)
        {
            anysdk.AnySDKUser.payForProduct((uint)r.no, (uint)r.moneyRecharge);
        }
        if (Application.platform == RuntimePlatform.Android && CRGameStart.instance.useQQSDK)
        {
            CRGameStart.instance.qqPay((uint)r.moneyRecharge);
        }
    }

    public void SetModel()
    {
    }

    public void ClearModel()
    {
        BetterList<Transform> mList = mPanel.GetChildList();

        foreach (Transform child in mList)
        {
            // Destroys every row in the grid, whether ShowBaseData or SetModels added it.
            Destroy(child.gameObject);
        }
    }

    public void OnReturn()
    {
        UI_carMain.instance.ShowType(1);
        Show(false);
    }

    void OnEnable()
    {
        Messenger.AddListener("mainReturn", OnReturn);
        UI_carMain.instance.ShowType(2);
    }

    void OnDisable()
    {
        // The listener is removed only when the event table still has the key.
        if (Messenger.eventTable.ContainsKey("mainReturn"))
            Messenger.RemoveListener("mainReturn", OnReturn);
    }
}
