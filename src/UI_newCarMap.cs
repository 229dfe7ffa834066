/*
 * Drives the big-map screen of nine sections, unlocking as many as the player's RaceMap value
 * allows and opening the matching small-map UI on click. OnStart caches the nine buttons and info
 * panels in parallel lists. Each Show call reruns ChooseSection, which rebuilds every button's
 * UIButton with open or closed colours and fills stars and progress for unlocked sections. Clicks,
 * including those forwarded from child colliders, arrive as GameObjects and are dispatched by name
 * in OnButtonClick, which also gates the tier, ladder and random-race buttons. While enabled, the
 * screen listens for "mainReturn" and "DailyNum" messages and drops those listeners on disable.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
public class UI_newCarMap : CRBaseUI
{
    public static uint mRaceID;
    public static UI_newCarMap instance = null;
    private List<GameObject> bigShowInfoList;
    private List<GameObject> btnList;

	List<UILabel> starLabelList;
	List<UISlider> sliderList;

    public int chooseSection;

    /// <summary>
    /// Button tints: unlocked sections use openDefault for normal and hover and openPress when
    /// pressed; locked sections use closeColor for all three states.
    /// </summary>
    Color openDefault = new Color(1,1,1, 0.2745f);
    Color openPress = new Color(0.2352f, 0.2352f, 0.2352f, 0.6274f);
    Color closeColor = new Color(0.2352f, 0.2352f, 0.2352f, 0.666f);
    
    public override void OnStart()
    {
        instance = this;
        this.groupID = 4;
        bigShowInfoList = new List<GameObject>();
		starLabelList = new List<UILabel>();
		sliderList = new List<UISlider>();
        btnList = new List<GameObject>();
        // Index i in all four lists belongs to the objects suffixed i + 1, so btnList[0] is
        // btnBig1; ChooseSection and SetSectionData rely on this order.
        for (int i = 0; i < 9; i++)
        {
			btnList.Add(transform.FindChild("UIPanel/Section/btnBig" + (i + 1)).gameObject);
			bigShowInfoList.Add(transform.FindChild("UIPanel/Section/showObj" + (i + 1)).gameObject);
			starLabelList.Add (bigShowInfoList[i].transform.FindChild("lblStars").GetComponent<UILabel>());
			sliderList.Add (bigShowInfoList[i].transform.FindChild("Slider").GetComponent<UISlider>());
        }
    }

    private void OnEnable()
    {
        AddOnReturn();
        UI_carMain.instance.ShowType(2);
        // Runs on every enable but only animates when the race manager flags a newly unlocked big
        // level.
        PlayUnlock();
    }

    private void OnDisable()
    {
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
        if (Messenger.eventTable.ContainsKey("DailyNum"))
        {
            Messenger.RemoveListener("DailyNum", ChangeNum);
        }
    }

    public override void Show(bool bshow)
    {
        ChooseSection();
        base.Show(bshow);
    }

    public override void showGuide()
    {
        isGuide = CRTaskManager.instance.checkGuideByMainTask(100003u) ||
                  CRTaskManager.instance.checkGuideByMainTask(100005u);
        Debuger.Log("isGuide=" + isGuide);
        if (isGuide)
        {
            if (CRTaskManager.mainTaskid == 100003u)
            {
                UI_Guide2.instance.setUIGuide(mTrans, new Vector3(136, 202, 0));
                guideCtrolName = "btnZhenBa";
            }
            else if (CRTaskManager.mainTaskid == 100005u)
            {
                UI_Guide2.instance.setUIGuide(mTrans, new Vector3(226, -67, 0));
                guideCtrolName = "btnTier";
            }
        }

        transform.FindChild("UIPanel").GetComponent<UIScrollView>().enabled = !isGuide;
    }

    private void PlayUnlock()
    {
        if (CRRaceManager.instance.isPlayUnlockBigLevel)
        {
            // Maps a race ID to its lock object by thousands: Raceid 102010 gives 102 - 100 + 1 =
            // 3, so "Lock3" gets the particle and loses its sprite a second later.
            uint num = CRRaceManager.raceResult.Raceid / 1000 - 100 + 1;
            Transform trans = transform.FindChild("UIPanel/Section/Lock" + num).transform;
            CRParticleManager.instance.PlayOncePUI("pui_suoall", trans);
            // The coroutine is started by name, so this string must match the method name
            // SetUnactive.
            StartCoroutine("SetUnactive", trans.gameObject);
        }
    }

    public IEnumerator SetUnactive(GameObject go)
    {
        yield return new WaitForSeconds(1.0f);
        // Only the UISprite component is removed after the delay; the lock GameObject itself stays
        // active.
        Destroy(go.GetComponent<UISprite>());
    }
    /// <summary>
    /// 计算出哪些地图开启
    /// </summary>
    public void ChooseSection()
    {
        uint map = CRPlayerManager.mPlayerData.RaceMap;
        // The thousands part of RaceMap minus 100 is the count of unlocked sections: RaceMap
        // 103005 gives 3, so buttons 0 to 2 open and 3 to 8 stay locked.
        uint unLockSection = map / 1000 - 100;
        for (int i = 0; i < 9; i++)
        {
            // Column 29 of the section's race list entry is a key into cfg_Races, whose level
            // picks the boss icon below.
            uint guideID = (uint)CRConfigManager.cfg_RaceIDList[(uint)(i + 1)][29];
            UISprite background = btnList[i].transform.FindChild("Background").GetComponent<UISprite>();
            // Any UIButton from an earlier pass is removed and a fresh one added, so click
            // delegates and colours come from the current unlock state.
            if (btnList[i].GetComponent<UIButton>())
            {
                Destroy(btnList[i].GetComponent<UIButton>());
            }
            if (i < unLockSection)
            {
                background.color = openDefault;
                UIButton btn = btnList[i].AddComponent<UIButton>();
                btn.tweenTarget = background.gameObject;
                InitUIButton(btn, new List<Color>() { openDefault, openDefault, openPress }, i);
                bigShowInfoList[i].SetActive(true);
                SetSectionData(i + 1);
                btnList[i].transform.parent.FindChild("Lock" + (i + 1)).gameObject.SetActive(false);

                //万一我们要改Icon Sprite
                UISprite iconSprite = bigShowInfoList[i].transform.FindChild("headIco").GetComponent<UISprite>();
                iconSprite.spriteName = "boss" + CRConfigManager.cfg_Races[guideID].level;
            }
            else
            {
                background.color = closeColor;
                UIButton btn = btnList[i].AddComponent<UIButton>();
                btn.tweenTarget = background.gameObject;
                InitUIButton(btn, new List<Color>() { closeColor, closeColor, closeColor }, i);
                bigShowInfoList[i].SetActive(false);
                btnList[i].transform.parent.FindChild("Lock" + (i + 1)).gameObject.SetActive(true);
            }
        }
        // Refreshes the daily counter label as part of every section rebuild.
        ChangeNum();
    }

    public void ChangeNum()
    {
        transform.FindChild("UIPanel/Section/btnRandom/lblNum").GetComponent<UILabel>().text = CRPlayerManager.mPlayerData.DailyTime.ToString();
        // Green while random races remain, red at zero.
        if (CRPlayerManager.mPlayerData.DailyTime > 0)
        {
            transform.FindChild("UIPanel/Section/btnRandom/lblNum").GetComponent<UILabel>().color = new Color(0.011f, 0.572f, 0.015f, 1);
        }
        else
        {
            transform.FindChild("UIPanel/Section/btnRandom/lblNum").GetComponent<UILabel>().color = Color.red;
        }
    }

    private void InitUIButton(UIButton btn, List<Color> colorList, int index)
    {
        btn.defaultColor = colorList[0];
        btn.hover = colorList[1];
        btn.pressed = colorList[2];


        // All four states share one sprite numbered from the section: index 2 gives "datu003" for
        // normal, hover, pressed and disabled.
        List<string> spriteNameList = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            spriteNameList.Add("datu00"+(index+1));
        }
        btn.normalSprite =  spriteNameList[0];
        btn.hoverSprite = spriteNameList[1];
        btn.pressedSprite = spriteNameList[2];
        btn.disabledSprite = spriteNameList[3];

        // NGUI calls OnButtonClick by name through this delegate; the button's own GameObject is
        // passed as its argument so the handler can tell sections apart by object name.
        EventDelegate btnClick = new EventDelegate(this, "OnButtonClick");
        EventDelegate.Parameter btnPar = new EventDelegate.Parameter();
        btnPar.obj = btn.gameObject;
        btnClick.parameters[0] = btnPar;
        EventDelegate.Add(btn.onClick, btnClick);
    }

    private void SetSectionData(int index)
    {
		int chapterCount = CRRaceManager.instance.getChapterCount(index); 
		starLabelList[index-1].text = chapterCount.ToString();
		// Progress is stars over 30: a count of 15 sets the slider to 0.5.
		sliderList[index-1].value = chapterCount / (30.0f);
    }

    public void OnButtonClick(GameObject go)
    {
        base.OnBtnClick(go);
        string name = go.name;

        // During a guide step only the control named in guideCtrolName responds; every other click
        // stops here after the base click handling.
        if (isGuide && guideCtrolName != name)
        {
            return;
        }

        if(name.Contains("btnBig"))
        {
            // "btnBig4" parses to 4, the 1-based section number that ClickSection compares with
            // the unlocked count.
            int index = int.Parse(name.Replace("btnBig",string.Empty));
            ClickSection(index);
            
        }
        else if(name=="btnZhenBa")
        {
            // The tier game and ladder entries are each gated by a RaceMap threshold; below it a
            // notice is shown instead.
            if (CRPlayerManager.mPlayerData.RaceMap < 101031)
            {
                UI_Notice.instance.ShowMsg(263);
            }
            else
            {
                CRUIManager.instance.Show2DUI("UI_carTierGame",true);
            }
            
        }
        else if(name == "btnTier")
        {
            if (CRPlayerManager.mPlayerData.RaceMap<101041)
            {
                UI_Notice.instance.ShowMsg(264);
            }
            else
            {
                CRLadderManager.instance.SendRequestForAllLadders();
            }
        }
        else if(name =="btnRandom")
        {
            if (CRPlayerManager.mPlayerData.DailyTime > 0)
            {
                CRUIManager.instance.Show2DUI("UI_carRandomGame",true);
            }
            else
            {
                UI_Notice.instance.ShowMsg(221);
            }
        }
    }

    private void ClickSection(int index)
    {
        int unLockSection = (int)CRPlayerManager.mPlayerData.RaceMap / 1000 - 100;
		// Section numbers are 1-based, so an index equal to the unlocked count is still open: with
		// 3 unlocked, section 3 records 3 as the chosen big map and opens "UI_SmallMap3".
		if(index<=unLockSection)
		{
			CRRaceManager.bigmap_chooseIndex = (uint)index;
			CRUIManager.instance.Show2DUI("UI_SmallMap"+index,true);
		}
        else
        {
            UI_Notice.instance.ShowMsg(233);
        }
        
    }
    
    public void SunBoxColliderPress(GameObject go)
    {
        // Forwards a press on a child collider to the parent button so it shows its pressed tint.
        UIButton btn = go.transform.parent.GetComponent<UIButton>();
        btn.SetState(UIButtonColor.State.Pressed, true);
    }
    public void SunBoxColliderClick(GameObject go)
    {
        // Same name parsing as OnButtonClick, read from the collider's parent, which must be a
        // btnBig object.
        string name = go.transform.parent.name;
        int index = int.Parse(name.Replace("btnBig", string.Empty));
        ClickSection(index);
    }

    public void OnReturn()
    {
        // Hides this screen, closes the map task panel if it is open, then returns to the main car
        // UI.
        Show(false);
		if(CRUIManager.isUIShow("UI_MapTask"))
		{
			CRUIManager.instance.Show2DUI("UI_MapTask",false);
		}
        CRUIManager.instance.Show2DUI("UI_carMain", true);
    }
    public void AddOnReturn()
    {
        // Paired with the removals in OnDisable; called on each enable.
        Messenger.AddListener("mainReturn", OnReturn);
        Messenger.AddListener("DailyNum", ChangeNum);
    }
}
