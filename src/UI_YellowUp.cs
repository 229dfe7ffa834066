/*
 * Shows a seven-step growth gift track: a common row from reward group 300 and a yellow row from
 * group 301. Claimed steps are marked from the player's GiftBag bit mask. The claim button is
 * enabled only once the player reaches the level of the next unclaimed step. SetValue computes nLv
 * on each show, and OnButtonClick checks the same condition again before sending the claim request
 * for that level.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_YellowUp : CRBaseUI
{
    public class oGift
    {
        public GameObject objOne;
        public UISprite icoHave;
        public UISprite icoItem;
        public UILabel labNum;
    }

    public static UI_YellowUp instance;

    /// <summary>
    /// Both arrays hold one entry per step; OnStart fills them from children named 10001 to 10007
    /// under objCommon and objYellow.
    /// </summary>
    oGift[] commonGifts = new oGift[7];
    oGift[] yellowGifts = new oGift[7];

    private UIButton btnGet;

    private GameObject objLock;

    private uint nLv;

    public override void OnStart()
    {
        instance = this;

        for(int i = 0; i < 7; i++)
        {
            oGift gift = new oGift();

            gift.objOne = transform.Find("objCommon/1000" + (i + 1)).gameObject;
            gift.icoHave = gift.objOne.transform.Find("icoHave").GetComponent<UISprite>();
            gift.icoItem = gift.objOne.transform.Find("icoItem").GetComponent<UISprite>();
            gift.labNum = gift.objOne.transform.Find("labNum").GetComponent<UILabel>();

            commonGifts[i] = gift;

            oGift gift2 = new oGift();

            gift2.objOne = transform.Find("objYellow/1000" + (i + 1)).gameObject;
            gift2.icoHave = gift2.objOne.transform.Find("icoHave").GetComponent<UISprite>();
            gift2.icoItem = gift2.objOne.transform.Find("icoItem").GetComponent<UISprite>();
            gift2.labNum = gift2.objOne.transform.Find("labNum").GetComponent<UILabel>();

            yellowGifts[i] = gift2;
        }
        
        btnGet = transform.Find("btnGet").GetComponent<UIButton>();
        objLock = transform.Find("objYellow/objLock").gameObject;
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            SetValue();
        }
    }

    public void SetValue()
    {
        uint dwGiftBag = CRPlayerManager.mPlayerData.GiftBag;

        for (int i = 0; i < 7; i++)
        {
            uint nItem = CRConfigManager.mRewards[300][i].rItem1;
            int nNum = (int)CRConfigManager.mRewards[300][i].rNum1;

            CRUIManager.instance.setSpriteIco(commonGifts[i].icoItem, "Atlas_Items", CRConfigManager.cfg_item[nItem].ico + "_zc");
            commonGifts[i].labNum.text = "X" + nNum;

            uint nItem2 = CRConfigManager.mRewards[301][i].rItem1;
            int nNum2 = (int)CRConfigManager.mRewards[301][i].rNum1;

            CRUIManager.instance.setSpriteIco(yellowGifts[i].icoItem, "Atlas_Items", CRConfigManager.cfg_item[nItem2].ico + "_zc");
            yellowGifts[i].labNum.text = "X" + nNum2;

            // Step i counts as claimed when bit i + 1 of GiftBag is set, so bit 0 is never read.
            // For example, a GiftBag of 6 sets bits 1 and 2, which marks steps 0 and 1 as claimed.
            if (((dwGiftBag >> (i + 1)) & 1) == 0)
            {
                commonGifts[i].icoHave.enabled = false;
                // The yellow row's claimed mark is turned off in both branches, so only the common
                // row ever shows it.
                yellowGifts[i].icoHave.enabled = false;
            }
            else
            {
                commonGifts[i].icoHave.enabled = true;
                yellowGifts[i].icoHave.enabled = false;
            }
        }

        NGUITools.SetActive(objLock,true);
       
        // nLv becomes the rValue of the first unclaimed step, which is compared with the player's
        // level; with GiftBag 6 that is step 2. If bits 1 to 7 are all set, no step matches and
        // nLv stays 0.
        nLv = 0;
        for (int i = 0; i < 7; i++)
        {
            if (((dwGiftBag >> (i + 1)) & 1) == 0)
            {
                nLv = CRConfigManager.mRewards[300][i].rValue;
                break;
            }
        }

        // A zero nLv, or one above the player's level, disables the collider so the button cannot
        // be clicked, and swaps in the other sprite.
        if (nLv != 0 && nLv <= CRPlayerManager.mPlayerData.Lv)
        {
            btnGet.collider.enabled = true;
            btnGet.transform.Find("Background").GetComponent<UISprite>().spriteName = "sharing-button_hg";
        }
        else
        {
            btnGet.collider.enabled = false;
            btnGet.transform.Find("Background").GetComponent<UISprite>().spriteName = "sharing-button_zc";
        }     
    }

    public void OnButtonClick(GameObject go)
    {
        string strName = go.name;

        if (strName == "btnClose")
        {
            Show(false);
        }
        else if (strName == "btnGet")
        {// 领取成长礼包
            // 是否可领
            if (nLv != 0 && nLv <= CRPlayerManager.mPlayerData.Lv)
            {
                NetworkMgr.m_pSend.SEND_CG_REQ_GROW_UP_PACKET(nLv);
                
            }
            else
            {
                UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[57]);
            }
        }
    }
}
