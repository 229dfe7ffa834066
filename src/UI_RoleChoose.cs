/*
 * Character creation screen: the player picks a gender, gets a random name from config, can reroll
 * or edit it, then submits. isMan decides which name table is used and which half of each paired
 * sprite is shown. SetValue runs on Show and on every gender click and rewrites the input, so
 * switching gender replaces any typed name. Start sends the name and a sex code, sets guide state
 * 1 locally, then requests guide stage 1.
 */
using UnityEngine;
using LitJson;
using Net;
using System.Security.Cryptography;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_RoleChoose : CRBaseUI
{
    public static UI_RoleChoose instance;
    
    private UIInput mInput;

    private UISprite icoBtnBoy;

    private UISprite icoBtnBoyed;

    private UISprite icoBtnGirl;

    private UISprite icoBtnGirled;

    private UISprite icoBjBoy;

    private UISprite icoBjGirl;

    private UISprite icoBoy;

    private UISprite icoGirl;

    /// <summary>
    /// Starts true, so the first Show presents the male choice.
    /// </summary>
    private bool isMan = true;
    
    public override void OnStart()
    {
        instance = this;
        mInput = transform.Find("obj/Input").GetComponent<UIInput>();
        icoBtnBoy = transform.Find("btnBoy/Boy").GetComponent<UISprite>();
        icoBtnBoyed = transform.Find("btnBoy/Boyed").GetComponent<UISprite>();
        icoBtnGirl = transform.Find("btnGirl/Girl").GetComponent<UISprite>();
        icoBtnGirled = transform.Find("btnGirl/Girled").GetComponent<UISprite>();
        icoBjBoy = transform.Find("bjBoy").GetComponent<UISprite>();
        icoBjGirl = transform.Find("bjGirl").GetComponent<UISprite>();
        icoBoy = transform.Find("icoBoy").GetComponent<UISprite>();
        icoGirl = transform.Find("icoGirl").GetComponent<UISprite>();
    }

    public override void Show(bool bshow)
    {
        if(bshow)
        {
            // Runs before base.Show, so the name and sprites are ready when the panel appears.
            SetValue();
        }
        base.Show(bshow);
    }
    

    /// <summary>
    /// 随机
    /// </summary>
    public void SetValue()
    {
        if(isMan)
        {
            // A new Random is created on each call.
            System.Random r = new System.Random();
            // Next(1, Count) returns 1 to Count - 1, used as a uint key into boyNames.
            int index = r.Next(1, CRConfigManager.boyNames.Count);
            string str = CRConfigManager.boyNames[(uint)index].Trim();
            string s = str;
            mInput.value = s.Trim();

            // Each sprite pair is set to opposite states, so exactly one sprite of every pair is
            // visible for the chosen gender.
            icoBjBoy.enabled = false;
            icoBoy.enabled = true;

            icoBjGirl.enabled = true;
            icoGirl.enabled = false;

            icoBtnBoy.enabled = true;
            icoBtnBoyed.enabled = false;

            icoBtnGirl.enabled = false;
            icoBtnGirled.enabled = true;

        }
        else
        {
            System.Random r = new System.Random();
            // Same key range as the male branch, but drawn from girlNames.
            int index = r.Next(1, CRConfigManager.girlNames.Count);
            string str = CRConfigManager.girlNames[(uint)index].Trim();
            string s = str;
            mInput.value = s.Trim();

            icoBjBoy.enabled = true;
            icoBoy.enabled = false;

            icoBjGirl.enabled = false;
            icoGirl.enabled = true;

            icoBtnBoy.enabled = false;
            icoBtnBoyed.enabled = true;

            icoBtnGirl.enabled = true;
            icoBtnGirled.enabled = false;
        }
    }

    public void OnButtonClick(GameObject go)
    {
        string goName = go.name;
        if (goName == "btnRandom")
        {
            // Rerolls only the name; the sprites and isMan are left unchanged.
            System.Random r = new System.Random();
            string name = string.Empty;
            if (isMan)
            {
                int index = r.Next(1, CRConfigManager.boyNames.Count);
                name = CRConfigManager.boyNames[(uint)index].Trim();
            }
            else
            {
                int index = r.Next(1, CRConfigManager.girlNames.Count);
                name = CRConfigManager.girlNames[(uint)index].Trim();
            }
            string s = name;
            mInput.value = s.Trim();
        }
        else if (goName == "btnStart")
        {
            string val = mInput.value;
            // An empty input shows notice 202 and nothing is sent.
            if (val == string.Empty)
            {
                UI_Notice.instance.ShowMsg(202);
                return;
            }
            // Sex code sent to the server: 1 when isMan, otherwise 2.
            uint sex = 0;
            if (isMan)
            {
                sex = 1;
            }
            else
            {
                sex = 2;
            }
            NetworkMgr.m_pSend.SEND_CG_REQ_UPDATE_PLAYERINFO(val, sex);
            // The guide state is set locally before the guide stage request is sent.
            CRPlayerManager.mPlayerData.GuideState = 1;
            NetworkMgr.m_pSend.SEND_CG_REQ_GET_GUIDESTAGE(1);
        }
        else if(goName == "btnBoy" || goName == "icoBoy" || goName == "bjBoy")
        {
            isMan = true;
            SetValue();
        }
        else if (goName == "btnGirl" || goName == "icoGirl" || goName == "bjGirl")
        {
            isMan = false;
            SetValue();
        }
    }

}
