/*
 * Daily sign-in panel: it binds 31 day buttons and four reward boxes, then redraws them from the
 * activity message's Dailysign and Reward bit masks. The first Show takes the activity from
 * CRPlayerManager and calls Setvalue. Later updates arrive through DataChange, which OnStart
 * registers with CRPlayerManager, so OnStart must run before any data can be drawn. Setvalue works
 * out today's date and hides days past the month's end. It marks each past day as signed, missed
 * or today, and rates reward progress by the signed-day count. Clicks on today, a missed day or a
 * reward box all go to the server through SEND_CG_REQ_SIGN.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_carPresent : CRBaseUI
{
    public static UI_carPresent instance;
    /// <summary>
    /// Static, so the last activity received is shared by every instance; Setvalue returns early
    /// while it is null.
    /// </summary>
    private static Msg.Activity mAct;
    int year;
    int month;
    int day;
    /// <summary>
    /// Set at the end of the first full Setvalue, so later Shows skip reloading and further
    /// refreshes come only through DataChange.
    /// </summary>
    bool mDataloaded = false;

    /// <summary>
    /// Months with 31 days; every other month except February is treated as 30 days.
    /// </summary>
    List<int> BigMonth = new List<int>() { 1,3,5,7,8,10,12};


    /// <summary>
    /// Signed-day counts that unlock the four reward boxes. The same numbers serve as bit positions
    /// in mAct.Reward and as the value sent when a box is clicked, and the last one (28) is the
    /// slider's full scale.
    /// </summary>
    List<int> RewardDays = new List<int>() { 7,14,21,28};

    struct SignDay
    {
        public UISprite status;
        public UIButton button;
    }
    struct SignReward
    {
        public UIButton button;
        public UISprite icon;
        public int day;
    }
    SignDay[] mSignDays = new SignDay[31];
    UIButton mBtnSign;
    SignReward[] mRewards = new SignReward[4];

    UISlider sldSign;
    UILabel labNowM;

    public override void OnStart()
    {
        instance = this;
        // Children are named with two-digit days, so day 5 is found at Days/btnDay05; slot i-1
        // holds day i.
        for (int i = 1; i <=31;i++)
        {
            SignDay sDay = new SignDay();
            string num = string.Empty+i;
            if (i<10)
            {
                num = "0"+i;
            }
            sDay.status = transform.Find("Days/btnDay"+num+"/icoStatus").GetComponent<UISprite>();
            sDay.button = transform.Find("Days/btnDay"+num).GetComponent<UIButton>();
            mSignDays[i - 1] = sDay;
        }
        for (int i = 0; i < 4; i++)
        {
            int day = RewardDays[i];
            SignReward sReward = new SignReward();
            sReward.button = transform.Find("btnBox" + (i+1)).GetComponent<UIButton>();
            sReward.icon = sReward.button.transform.Find("Background").GetComponent<UISprite>();
            sReward.day = day;
            mRewards[i] = sReward;
        }
        mBtnSign = transform.Find("btnSign").GetComponent<UIButton>();
        sldSign = transform.Find("sldSign").GetComponent<UISlider>();

        labNowM = transform.Find("objNowMonth/labNowM").GetComponent<UILabel>();

        CRPlayerManager.instance.AddActChangeHandler(DataChange);
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow && !mDataloaded)
        {
            mAct = CRPlayerManager.mActivity;
            Setvalue();
        }
    }

    private void DataChange(Msg.Activity act)
    {
        print("Datachange====================="+ act.Dailysign);
        mAct = act;
        Setvalue();
    }

    public void Setvalue()
    {
        if (mAct == null)
        {
            return;
        }
        //转换1970年开始的秒数为当前日期
        System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));

        // Appending seven zeros multiplies the value by 10,000,000, the number of DateTime ticks
        // in one second, so a TimeSpan can be built from it.
        long lTime = long.Parse(CRTimeManager.getNowTime()+"0000000");

        System.TimeSpan toNow = new System.TimeSpan(lTime);
        System.DateTime targetDt = time.Add(toNow); //当前日期时间
        year = targetDt.ToLocalTime().Year;
        month = targetDt.ToLocalTime().Month;
        day = targetDt.ToLocalTime().Day;

        //设置本月
        labNowM.text = month + string.Empty;
        if (month<10)
        {
            labNowM.text = "0" + month;
        }

        //得到本月天数
        int monthDays = 0;
        // Gregorian leap rule: 2024 gives 29 days, 1900 gives 28 and 2000 gives 29.
        if (month == 2)
        {
            if ((year % 4 == 0 && year % 100 != 0) || year % 400 == 0)
            {
                monthDays = 29;
            }
            else
            {
                monthDays = 28;
            }
        }
        else 
        {
            if (BigMonth.Contains(month))
            {
                monthDays = 31;
            }
            else
            {
                monthDays = 30;
            }
        }
        for (int i = 1; i <= 31; i++)
        {
            //选择显示的天数。
            if (i > monthDays)
            {
                NGUITools.SetActive(mSignDays[i - 1].button.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(mSignDays[i - 1].button.gameObject, true);
            }

            // Bit i of Dailysign marks day i as signed, so bit 0 is never read here; for day 3,
            // num is 8.
            if (i <= day)
            {
                int num = 1 << i;
                if ((mAct.Dailysign & num) == 0)
                {
                    //最新一天未签到标示
                    if (i == day)
                    {
                        // Today is still unsigned, but its day button stays unclickable because
                        // today is signed through btnSign.
                        mSignDays[i - 1].status.spriteName = "lihe";
                        mSignDays[i - 1].button.collider.enabled = false;
                    }
                    else
                    {
                        // A missed earlier day stays clickable so it can be signed late through
                        // OnButtonClick.
                        mSignDays[i - 1].status.spriteName = "buqian";
                        mSignDays[i - 1].button.collider.enabled = true;
                    }
                }
                else
                {
                    mSignDays[i - 1].status.spriteName = "hongxin";
                    mSignDays[i - 1].button.collider.enabled = false;
                }
                mSignDays[i - 1].status.MakePixelPerfect();
            }
            else
            {
                // Days after today show no status icon and take no clicks.
                mSignDays[i - 1].status.enabled = false;
                mSignDays[i - 1].button.collider.enabled = false;
            }
        }
        // Same bit test for today alone: the sign button is live and white only while today's bit
        // is clear, otherwise it is dimmed to half-transparent grey.
        int curDay = 1 << day; 
        if ((mAct.Dailysign & curDay) == 0)
        {
            mBtnSign.collider.enabled = true;
            mBtnSign.transform.Find("Background").GetComponent<UISlicedSprite>().color = Color.white;
        }
        else
        {
            mBtnSign.collider.enabled = false;
            mBtnSign.transform.Find("Background").GetComponent<UISlicedSprite>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }

        int total = totaldays(mAct.Dailysign);
        // Progress toward the last box: 14 signed days give 14/28 = 0.5.
        sldSign.sliderValue = (float)total/RewardDays[3];

        print("total=====>" + total);
        print("mAct.Reward=====>" + mAct.Reward);
        for (int i = 0; i < mRewards.Length; i++)
        {
            SignReward sReward = mRewards[i];
            // A box stays grey and locked until enough days are signed. Once reached, bit
            // sReward.day of Reward tells claimed from claimable; box 2, for example, tests 1 <<
            // 14.
            if (total >= sReward.day)
            {
                int mask = 1 << sReward.day;
                if ((mAct.Reward & mask) > 0)
                {
                    sReward.icon.spriteName = (i + 1) + "ji_lingqu";
                    sReward.button.collider.enabled = false;
                }
                else
                {
                    sReward.icon.spriteName = (i + 1) + "jixiangzi";
                    sReward.button.collider.enabled = true;
                }
            }
            else
            {
                sReward.icon.spriteName = (i + 1) + "jixiangzi_hui";
                sReward.button.collider.enabled = false;
            }
        }


        mDataloaded = true;
    }

    /// <summary>
    /// Counts the set bits 1 through 31. The shift happens before the test, so bit 0 is skipped:
    /// Mask 0b1010 (days 1 and 3) gives 2.
    /// </summary>
    int totaldays(uint Mask)
    {
        int days= 0;
        for (int i = 0; i < 32; i++)
        {
            Mask = Mask >> 1;
            if ((Mask & 0x1) > 0)
            {
                days++;
            }
        }
        return days;
    }

    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnClose")
        {
            Show(false);
        }
        else if (name=="btnSign")
        {
            NetworkMgr.m_pSend.SEND_CG_REQ_SIGN(0);
        }
        else if (name.Substring(0,6) == "btnDay")
        {
            // Reads the two digits after btnDay. Clicking today's day sends 0, the same request
            // btnSign sends, while any other day sends its own number.
            uint num = uint.Parse(name.Substring(6,2));
            if (num == day)
            {
                num = 0;
            }
            NetworkMgr.m_pSend.SEND_CG_REQ_SIGN(num);
        }
        else if (name.Substring(0,6) == "btnBox")
        {
            // btnBoxN maps to RewardDays[N-1], so btnBox3 sends 21.
            int index = int.Parse(name.Substring(6, 1));
            uint num = (uint)RewardDays[index-1];
            NetworkMgr.m_pSend.SEND_CG_REQ_SIGN(num);
        }
    }
}
