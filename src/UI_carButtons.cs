/*
 * Controls the red alert markers on five buttons (login, sign-in, gift, task, achievement) and
 * opens the matching screens when those buttons are clicked. The markers are set through
 * toggleNotify, which also records each state in notifyState. DataChange is registered with the
 * player manager and recomputes the login and sign-in markers whenever activity data changes. The
 * first Show works out the markers from current data, and later shows replay the stored states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_carButtons : CRBaseUI
{
	bool inited = false;

    /// <summary>
    /// Indexed by BtnIdx, in step with notifyObjs; objAlert1 to objAlert5 fill indexes 0 to 4.
    /// </summary>
    bool[] notifyState = new bool[5];

    GameObject[] notifyObjs = new GameObject[5];

    public enum BtnIdx
    {
        Btn_Login,
        Btn_Sign,
        Btn_Gift,
        Btn_Task,
        Btn_Achive,
    };

	public static UI_carButtons instance;

	// Use this for initialization
	public override void OnStart () 
	{

		instance = this;
        for (int i = 1; i < 6; ++i)
	    {
            notifyObjs[i - 1] = mTrans.Find("objAlert" + i).gameObject;
	    }
        CRPlayerManager.instance.AddActChangeHandler(DataChange);
	}
    
    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            if (!inited)
            {
                DataChange(CRPlayerManager.mActivity);
                if (CREventManager.mActionNews.Count > 0)
                {
                    toggleNotify(BtnIdx.Btn_Gift, true);
                }
                else
                {
                    toggleNotify(BtnIdx.Btn_Gift, false);
                }
                inited = true;
            }
            else
            {
                // Replays the stored states, since a marker can be toggled while the bar is
                // hidden.
                for (int i = 0; i < 5; ++i)
                {
                    NGUITools.SetActive(notifyObjs[i], notifyState[i]);
                }
            }
        }
    }
    void DataChange(Msg.Activity act)
    {
        toggleNotify(BtnIdx.Btn_Login, !act.Loginreward);

        DateTime startTime2 = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));// 当地时区
        // Appending seven zeros turns seconds into 100-nanosecond ticks, e.g. 1 second gives
        // 10,000,000, which TimeSpan expects.
        long lTime = long.Parse((uint)CRTimeManager.getNowTime() + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime NowTime = startTime2.Add(toNow);

        int mDay = NowTime.ToLocalTime().Day;
        // Bit n of Dailysign stands for day n of the month; on day 5 the flag is 1 << 5 = 32. An
        // unset bit means today is not signed yet, so the marker is shown right away.
        long mDayFlag = 1 << mDay;
        if ((mDayFlag & act.Dailysign) == 0)//没签到
        {
            toggleNotify(BtnIdx.Btn_Sign, true);
            return;
        }
        int mDayCount = 0;
        uint valuechecked = act.Dailysign;
        // The shift comes before the test, so bits 1 to 31 are counted and bit 0 never is.
        for (int i = 0; i < 32; i++)
        {
            valuechecked = valuechecked >> 1;
            if ((valuechecked & 1) > 0)
            {
                mDayCount++;
            }
        }

        List<int> countlist = new List<int>();
        countlist.Add(7);
        countlist.Add(14);
        countlist.Add(21);
        countlist.Add(28);
        // At each milestone of 7, 14, 21 and 28 days, the bit with that number in Reward marks it
        // as claimed. For example 15 signed days with bit 7 set but bit 14 clear shows the marker.
        for (int i = 0; i < 4; i++)
        {
            if (mDayCount >= countlist[i])
            {
                long DayFlag = (1 << countlist[i]);
                if ((DayFlag & act.Reward) <= 0)
                {
                    toggleNotify(BtnIdx.Btn_Sign, true);
                    return;
                }
            }
        }

        toggleNotify(BtnIdx.Btn_Sign, false);
        
    }
	
    #region OnClick
    public void OnButtonClick(GameObject go)
    {
        string name= go.name;
        if (name == "btnSign")
        {
            CRUIManager.instance.Show2DUI("UI_carSign");
        }
        // The checks are independent ifs; opening the shop also hides the friends screen and this
        // button bar.
        if (name == "btnShop")
        {
            CRUIManager.instance.Show2DUI("UI_ItemShop");
            UI_carFriends.instance.Show(false);
            Show(false);
        }

        if (name == "btnEvent") 
        {
            CRUIManager.instance.Show2DUI("UI_carLiveness");
           
        }

        if (name == "btnGift")
        {
            CRUIManager.instance.Show2DUI("UI_carGift");
          
        }
        if (name == "btnLogin")
        {

            CRUIManager.instance.Show2DUI("UI_contLogin");
           
        }
        if (name == "btnAchive")
        {
            CRUIManager.instance.Show2DUI("UI_carAchieve");
        }
    }
    #endregion

    public void toggleNotify(BtnIdx btnIdx, bool bShow)
    {
        int idx = (int)btnIdx;
        if (idx < 0 || idx > 5)
            return;

        // The state is stored so that a later Show can restore the marker.
        notifyState[idx] = bShow;
        NGUITools.SetActive(notifyObjs[idx], bShow);
    }
}
