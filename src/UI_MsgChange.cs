/*
 * Shows short floating labels when the player's oil, nitrogen, experience, gold or silver changes.
 * OnStart registers four handlers with CRPlayerManager. Each handler writes a localized prefix
 * plus a colored signed difference and starts that label's fade timer. Update runs the six
 * independent timers: each label stays fully opaque for one second, fades out over the next, then
 * is deactivated.
 */
using UnityEngine;
using Msg;
public class UI_MsgChange : CRBaseUI
{
    public static UI_MsgChange instance;
    UILabel labExp;
    UILabel labOil;
    UILabel labMoney;
    UILabel labSilver;
    UILabel labGold;
    UILabel labNo2;

    //时间控件
    bool isAn1;
    /// <summary>
    /// Each flag/timer pair drives one label: 1 oil, 2 nitrogen, 3 experience, 4 gold, 5 silver, 6
    /// money.
    /// </summary>
    bool isAn2;
    bool isAn3;
    bool isAn4;
    bool isAn5;
    bool isAn6;
    /// <summary>
    /// Seconds left before the label is hidden; reset to 2 each time its animation starts.
    /// </summary>
    float anTime1 = 2f;
    float anTime2 = 2f;
    float anTime3 = 2f;
    float anTime4 = 2f;
    float anTime5 = 2f;
    float anTime6 = 2f;

    public override void OnStart()
    {
        instance = this;
        // Handlers are registered once here and never removed in this class.
        CRPlayerManager.instance.AddMoneyChangeHandler(MoneyCh);
        CRPlayerManager.instance.AddOilChangeHandler(OilCh);
        CRPlayerManager.instance.AddNo2ChangeHandler(No2Ch);
        CRPlayerManager.instance.AddExpTipHandler(ExpCh);

        labExp = this.transform.Find("labExp").GetComponent<UILabel>();
        labOil = this.transform.Find("labOil").GetComponent<UILabel>();
        labMoney = this.transform.Find("labMoney").GetComponent<UILabel>();
        labSilver = this.transform.Find("labSilver").GetComponent<UILabel>();
        labGold = this.transform.Find("labGold").GetComponent<UILabel>();
        labNo2 = this.transform.Find("labNo2").GetComponent<UILabel>();
    }
    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            // Showing the panel hides every label; labels reappear only when a change arrives.
            SetInit();
        }
    }
    public void SetInit()
    {
        NGUITools.SetActive(labExp.gameObject, false);
        NGUITools.SetActive(labOil.gameObject, false);
        NGUITools.SetActive(labMoney.gameObject, false);
        NGUITools.SetActive(labSilver.gameObject, false);
        NGUITools.SetActive(labGold.gameObject, false);
        NGUITools.SetActive(labNo2.gameObject, false);
    }
    private void OilCh(Msg.ModifyOil playerData)
    {
        // The new value from the message is compared with mPlayerData. Equal values show nothing.
        if (playerData.Value != CRPlayerManager.mPlayerData.Oil)
        {
            if (playerData.Value > CRPlayerManager.mPlayerData.Oil)
            {
                // [00FF00] and [FF0000] are NGUI color tags closed by [-]. The larger value is
                // subtracted from the smaller, so the number is never negative and the sign is
                // written as text, e.g. Oil 50 → 80 shows "+30" in green.
                labOil.text = CRConfigManager.mWords[98] + "[00FF00]+" + (playerData.Value - CRPlayerManager.mPlayerData.Oil)+"[-]";
            }
            else
            {
                labOil.text = CRConfigManager.mWords[98] + "[FF0000]-" + (CRPlayerManager.mPlayerData.Oil - playerData.Value) + "[-]";
            }
            
            StarAn1();
        }
    }

    public void StarAn1()
    {
        // Restarting while a label is already fading resets it to full opacity and a full 2
        // seconds.
        NGUITools.SetActive(labOil.gameObject, true);
        labOil.alpha = 1f;
        anTime1 = 2f;
        isAn1 = true;
       
    }

    private void No2Ch(Msg.MsgModifyNo2 playerData)
    {
        if (playerData.Value != CRPlayerManager.mPlayerData.Nitrogen)
        {
            if (playerData.Value > CRPlayerManager.mPlayerData.Nitrogen)
            {
                labNo2.text = CRConfigManager.mWords[20] + "[00FF00]+" + (playerData.Value - CRPlayerManager.mPlayerData.Nitrogen) + "[-]";
            }
            else
            {
                labNo2.text = CRConfigManager.mWords[20] + "[FF0000]-" + (CRPlayerManager.mPlayerData.Nitrogen - playerData.Value) + "[-]";
            }
           
            StarAn2();
        }
    }

    public void StarAn2()
    {
        NGUITools.SetActive(labNo2.gameObject, true);
        labNo2.alpha = 1f;
        anTime2 = 2f;
        isAn2 = true;
      
    }

    private void ExpCh(Msg.ExpChange playerData)
    {
        // Experience has no comparison and is always shown as a gain of playerData.Exp.
        labExp.text = CRConfigManager.mWords[99] + "[00FF00]+" + playerData.Exp+"[-]";
        StarAn3();
    }
    public void StarAn3()
    {
        NGUITools.SetActive(labExp.gameObject, true);
        labExp.alpha = 1f;
        anTime3 = 2f;
        isAn3 = true;
        
    }
    private void MoneyCh(Msg.MsgMoneyChange playerData)
    {
        // Gold and silver are checked independently, so one message can start both labels.
        if (playerData.Gold != CRPlayerManager.mPlayerData.Gold)
        {
            if (playerData.Gold > CRPlayerManager.mPlayerData.Gold)
            {
                labGold.text = CRConfigManager.mWords[66] + "[00FF00]+" + (playerData.Gold - CRPlayerManager.mPlayerData.Gold) + "[-]";
            }
            else
            {
                labGold.text = CRConfigManager.mWords[66] + "[FF0000]-" + (CRPlayerManager.mPlayerData.Gold - playerData.Gold) + "[-]";
            }
           
            StarAn4();
        }
        if (playerData.Silver != CRPlayerManager.mPlayerData.Silver)
        {
            if (playerData.Silver > CRPlayerManager.mPlayerData.Silver)
            {
                labSilver.text = CRConfigManager.mWords[67] + "[00FF00]+" + (playerData.Silver - CRPlayerManager.mPlayerData.Silver) + "[-]";
            }
            else
            {
                labSilver.text = CRConfigManager.mWords[67] + "[FF0000]-" + (CRPlayerManager.mPlayerData.Silver - playerData.Silver) + "[-]";
            }
           
            StarAn5();
        }
    }

    public void StarAn4()
    {
        NGUITools.SetActive(labGold.gameObject, true);
        labGold.alpha = 1f;
        anTime4 = 2f;
        isAn4 = true;
        
    }
    public void StarAn5()
    {
        NGUITools.SetActive(labSilver.gameObject, true);
        labSilver.alpha = 1f;
        anTime5 = 2f;
        isAn5 = true;       
    }
    /// <summary>
    /// Same pattern as the others, for labMoney; none of the handlers here calls it.
    /// </summary>
    public void StarAn6()
    {
        NGUITools.SetActive(labMoney.gameObject, true);
        labMoney.alpha = 1f;
        anTime6 = 2f;
        isAn6 = true;   
    }
    void Update()
    {
        if (isAn1)
        {
            anTime1 -= Time.deltaTime;
            // Between 1 and 0 seconds left, alpha equals the time left, e.g. 0.4 s gives alpha
            // 0.4. Above 1 second the label stays at the alpha its start method set.
            if (anTime1 < 1 && anTime1 > 0)
            {
                float alp = anTime1 * 1;
                labOil.alpha = alp;
            }
            else if (anTime1 <= 0)
            {
                // Once time runs out the label is deactivated and its timer stops until the next
                // change.
                NGUITools.SetActive(labOil.gameObject, false);
                isAn1 = false;
            }
        }
        if (isAn2)
        {
            anTime2 -= Time.deltaTime;
            if (anTime2 < 1 && anTime2 > 0)
            {
                float alp = anTime2 * 1;
                labNo2.alpha = alp;
            }
            else if (anTime2 <= 0)
            {
                NGUITools.SetActive(labNo2.gameObject, false);
                isAn2 = false;
            }
        }
        if (isAn3)
        {
            anTime3 -= Time.deltaTime;
            if (anTime3 < 1 && anTime3 > 0)
            {
                float alp = anTime3 * 1;
                labExp.alpha = alp;
            }
            else if (anTime3 <= 0)
            {
                NGUITools.SetActive(labExp.gameObject, false);
                isAn3 = false;
            }
        }
        if (isAn4)
        {
            anTime4 -= Time.deltaTime;
            if (anTime4 < 1 && anTime4 > 0)
            {
                float alp = anTime4 * 1;
                labGold.alpha = alp;
            }
            else if (anTime4 <= 0)
            {
                NGUITools.SetActive(labGold.gameObject, false);
                isAn4 = false;
            }
        }
        if (isAn5)
        {
            anTime5 -= Time.deltaTime;
            if (anTime5 < 1 && anTime5 > 0)
            {
                float alp = anTime5 * 1;
                labSilver.alpha = alp;
            }
            else if (anTime5 <= 0)
            {
                NGUITools.SetActive(labSilver.gameObject, false);
                isAn5 = false;
            }
        }
        if (isAn6)
        {
            anTime6 -= Time.deltaTime;
            if (anTime6 < 1 && anTime6 > 0)
            {
                float alp = anTime6 * 1;
                labMoney.alpha = alp;
            }
            else if (anTime6 <= 0)
            {
                NGUITools.SetActive(labMoney.gameObject, false);
                isAn6 = false;
            }
        }
    }
}
