/*
 * Runs the monthly sign-in calendar. It works out today's date from CRTimeManager, marks each day
 * from the bit masks in the Activity message, and sends sign, make-up sign and reward-claim
 * requests. The Activity data arrives through Show the first time the calendar opens, and through
 * DataChange whenever CRPlayerManager reports a change. Both paths redraw everything with
 * Setvalue. Day n of the month is bit n of Dailysign, and a reward at day n is bit n of Reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_carSign : CRBaseUI
{
    public static UI_carSign instance;
    static Msg.Activity mAct;
    struct SignDay
    {
        public UISprite status;
        public UISprite icoBj;
        public UIButton button;
    }
    int year;
    int month;
    int day;
    bool mDataloaded = false;
    List<int> BigMonth = new List<int>() { 1, 3, 5, 7, 8, 10, 12 };
    List<int> RewardDays = new List<int>() { 7, 14, 21, 28 };
    /// <summary>
    /// Widgets for days 1 to 31; index i-1 holds day i, found under "Days/btnDay" plus the
    /// two-digit day.
    /// </summary>
    SignDay[] mSignDays = new SignDay[31];
    UIButton mBtnSign;
    struct SignReward
    {
        public UISprite icon;
        public int day;
    }
    /// <summary>
    /// The four milestone boxes, for 7, 14, 21 and 28 total sign-ins.
    /// </summary>
    SignReward[] mRewards= new SignReward[4];
    UISlider sldSign;
    UILabel labNowM;
    UILabel labTotal;
    UILabel labCardnum;
    public override void OnStart()
    {
        instance = this;
        groupID = 1;
        for (int i = 1; i <= 31; i++)
        {
            SignDay tmpsd;
            tmpsd = new SignDay();
            string tmpstr = "" + i;
            if (i < 10) { tmpstr = "0" + i; }
            tmpsd.status = transform.Find("Days/btnDay" + tmpstr + "/icoStatus").GetComponent<UISprite>();
            tmpsd.icoBj = transform.Find("Days/btnDay" + tmpstr + "/Background").GetComponent<UISprite>();
            tmpsd.button = transform.Find("Days/btnDay" + tmpstr).GetComponent<UIButton>();
            mSignDays[i - 1] = tmpsd;
        }
        for (int i = 0; i < 4; i++)
        {
            int day = RewardDays[i];
            SignReward tmpsr;
            tmpsr = new SignReward();
            tmpsr.icon = transform.Find("objBox/objBoxinfo" + (i + 1) + "/Background").GetComponent<UISprite>();
            tmpsr.day = day;
            mRewards[i] = tmpsr;
        }
        mBtnSign = transform.Find("btnSign").GetComponent<UIButton>();
        sldSign = transform.Find("objBox/sldSign").GetComponent<UISlider>();
        labNowM = transform.Find("objNowMonth/labNowM").GetComponent<UILabel>();
        labTotal = transform.Find("labTotalnum").GetComponent<UILabel>();
        labCardnum = transform.Find("labCardnum").GetComponent<UILabel>();
        CRPlayerManager.instance.AddActChangeHandler(DataChange);
    }
    public override void Show(bool bshow)
    {
        base.Show(bshow);
        // Loads from CRPlayerManager only the first time it opens; later updates come through
        // DataChange, which OnStart registered.
        if (bshow && !mDataloaded)
        {
            mAct = CRPlayerManager.mActivity;
            Setvalue();
        }
    }
    void DataChange(Msg.Activity act)
    {
        mAct = act;
        Setvalue();
    }
    public void Setvalue()
    {
        // Without data it returns before mDataloaded is set, so the next Show tries again.
        if (mAct == null) { return; }
        System.DateTime d1 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, turning them into ticks for
        // TimeSpan; 100 s becomes 1000000000 ticks.
        long t = long.Parse((uint)CRTimeManager.getNowTime() + "0000000");
        System.TimeSpan toNow = new System.TimeSpan(t);
        System.DateTime timeStamp = d1.Add(toNow);
        year = timeStamp.ToLocalTime().Year;
        month = timeStamp.ToLocalTime().Month;
        day = timeStamp.ToLocalTime().Day;

        labNowM.text = month + "";
        if (month < 10)
        {
            labNowM.text = "0" + month;
        }
        int days = 0;
        if (month == 2)
        {
            // Gregorian leap rule: 2000 gives February 29 days, 1900 gives 28.
            if (((year % 4 == 0) && (year % 100 != 0)) || (year % 400 == 0))
            {
                days = 29;//闰年
            }
            else
            {
                days = 28;
            }
        }
        else if (BigMonth.Contains(month))
        {
            days = 31;
        }
        else
        {
            days = 30;
        }
        for (int i = 1; i <= 31; i++)
        {
            if (i > days)
            {
                NGUITools.SetActive(mSignDays[i - 1].button.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(mSignDays[i - 1].button.gameObject, true);
            }
            // Days up to today get a mark. Today, if unsigned, is not clickable because btnSign
            // handles it. An unsigned earlier day stays clickable for a make-up sign, and a signed
            // day is locked. Later days hide their mark.
            if (i <= day)
            {
                long j = 1 << i;
                if ((mAct.Dailysign & j) == 0)
                {
                    //1 << day as  mesk
                    if (i == day)
                    {
                        mSignDays[i - 1].status.spriteName = "lihe";
                        mSignDays[i - 1].icoBj.spriteName = "weiqiandao";
                        mSignDays[i - 1].button.collider.enabled = false;
                    }
                    else
                    {
                        mSignDays[i - 1].status.spriteName = "buqian";
                        mSignDays[i - 1].icoBj.spriteName = "weiqiandao";
                        mSignDays[i - 1].button.collider.enabled = true;
                    }

                }
                else
                {
                    mSignDays[i - 1].status.spriteName = "hongxin";
                    mSignDays[i - 1].icoBj.spriteName = "yiqiandao";
                    mSignDays[i - 1].button.collider.enabled = false;
                }
                mSignDays[i - 1].status.MakePixelPerfect();
            }
            else
            {
                mSignDays[i - 1].status.enabled = false;
                mSignDays[i - 1].button.collider.enabled = false;
            }


        }
        // The sign button is active with mWords[121] only while today's bit is clear.
        long mod = 1 << day;
        if ((mAct.Dailysign & mod) == 0)
        {
            //1 << day as  mesk

            mBtnSign.collider.enabled = true;
            mBtnSign.transform.Find("Background").GetComponent<UISprite>().spriteName = "anniu_zc2";
            mBtnSign.transform.Find("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[121];

        }
        else
        {
            mBtnSign.collider.enabled = false;
            mBtnSign.transform.Find("Background").GetComponent<UISprite>().spriteName = "anniu_zc33";
            mBtnSign.transform.Find("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[122];

        }
        int total = totaldays(mAct.Dailysign);
        labTotal.text = total.ToString();//签到总计次数
        labCardnum.text = CRPlayerManager.countItemNum(8001).ToString();//背包礼品卡数量
        // Progress toward the last box: 14 signed days give 14/28 = 0.5.
        sldSign.sliderValue = (float)total / (float)RewardDays[3];
        for (int i = 0; i < mRewards.Length; i++)
        {
            SignReward tmpsr = mRewards[i];
            // A reached box shows as claimed when its Reward bit is set, claimable when it is
            // clear, and greyed when not yet reached.
            if (total >= tmpsr.day)
            {
                long mod2 = 1 << tmpsr.day;

                if ((mAct.Reward & mod2) > 0)
                {
                    tmpsr.icon.spriteName = (i + 1) + "ji_lingqu";
                }
                else
                {
                    tmpsr.icon.spriteName = (i + 1) + "jixiangzi";
                }
            }
            else
            {
                tmpsr.icon.spriteName = (i + 1) + "jixiangzi_hui";
            }

        }

        mDataloaded = true;
    }
    /// <summary>
    /// 统计一个数字的二进制中有多少个1
    /// </summary>
    private int totaldays(uint Mask)
    {
        // Shifts before testing, so bits 1 to 31 are counted, which are the day bits used here;
        // Dailysign 0b1010 gives 2.
        int total = 0;
        for (int i = 0; i < 32; i++)
        {
            Mask = Mask >> 1;
            if ((Mask & 1) > 0) total++;
        }
        return total;
    }
    public void OnButtonClick(GameObject go)
    {
        string btnName = go.name;
        if (btnName == "btnClose")
        {
            Show(false);

        }
        else if (btnName == "btnSign")
        {
            NetworkMgr.m_pSend.SEND_CG_REQ_SIGN(0);
        }
        else if (btnName.Substring(0, 6) == "btnDay")
        {
            // A make-up sign needs at least one item 8001, whose count is shown in labCardnum.
            if (CRPlayerManager.countItemNum(8001) == 0)
            {
                UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[123]);
            }
            else
            {
                // Takes the two digits after "btnDay", so "btnDay05" gives 5. Today's day is sent
                // as 0, the same request btnSign sends.
                uint tmpday = uint.Parse(btnName.Substring(6, 2));
                if (tmpday == day)
                {
                    tmpday = 0;
                }
                NetworkMgr.m_pSend.SEND_CG_REQ_SIGN(tmpday);
                       
            }
        }
        else if (btnName.Substring(0, 6) == "btnGet")
        {
            // Claims only the first reached, unclaimed box in day order per click.
            for (int i = 0; i < mRewards.Length; i++)
            {
                SignReward tmpsr = mRewards[i];
                int total = totaldays(mAct.Dailysign);
                if (total >= tmpsr.day)
                {
                    long i2 = 1 << tmpsr.day;
                    if ((mAct.Reward & i2) <= 0)
                    {
                        NetworkMgr.m_pSend.SEND_CG_REQ_GETACTREWARD(3, (uint)tmpsr.day);
                        break;
                    }
                }
            }
        }
    }

}
