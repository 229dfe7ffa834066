/*
 * Daily random race panel: while enabled it listens for the RefreshRandomGame message and asks
 * CRRaceManager for the day's race. When that message arrives, OnRefreshUI fills the car icon,
 * race name, silver and experience prizes and count from randomRace and the race and car configs.
 * The start button sends a random-type race start with that race and car.
 */
using UnityEngine;

public class UI_carRandomGame : CRBaseUI
{
    public static UI_carRandomGame instance;

    private UILabel lblRaceName;
    private UISprite carIco;
    private UILabel lblMoney;
    private UILabel lblExp;
    private UILabel lblNum;

    public override void OnStart()
    {
        instance = this;
        groupID = 3;
        Init();
    }

    void Init()
    {
        lblRaceName = transform.FindChild("PanelT/lblType").GetComponent<UILabel>();
        carIco = transform.FindChild("PanelB/carIco").GetComponent<UISprite>();
        lblMoney = transform.FindChild("PanelT/prizeMoney/prizeNum").GetComponent<UILabel>();
        lblExp = transform.FindChild("PanelT/prizeExp/prizeNum").GetComponent<UILabel>();
        lblNum = transform.FindChild("PanelT/lblNum").GetComponent<UILabel>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }

    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnStart")
        {
            // Uses the race and car ids last stored in randomRace.
            NetworkMgr.m_pSend.SEND_CG_REQ_RACE_START(CarRaceType.CRT_Random, CRRaceManager.instance.randomRace.Raceid, string.Empty, CRRaceManager.instance.randomRace.Carid, false);
        }
        else if (name == "btnReturn")
        {
            Show(false);
        }
    }

    void OnEnable()
    {
        Debuger.Log("To Listen RefreshRandomGame");
        // Subscribing before the request means a RefreshRandomGame message raised during it is
        // still caught.
        Messenger.AddListener("RefreshRandomGame", OnRefreshUI);
        //请求每日一战
		CRRaceManager.instance.RequestRandomGameInfo();
    }

    void OnDisable()
    {
		// Removes the listener only while the table still holds this event name.
		if(Messenger.eventTable.ContainsKey("RefreshRandomGame"))
        	Messenger.RemoveListener("RefreshRandomGame", OnRefreshUI);
    }

    public void OnRefreshUI()
    { 
		Msg.MsgDailyRandom mdr = CRRaceManager.instance.randomRace;
		Debuger.Log( mdr.Carid );
		UISprite s = carIco;
		CRConfigManager.CarObj carcfg = CRConfigManager.cfg_Cars[mdr.Carid];
		s.spriteName = carcfg.car_id.ToString();
        lblRaceName.text = CRConfigManager.cfg_Races[mdr.Raceid].name;
		lblMoney.text = "x"+CRConfigManager.cfg_Races[mdr.Raceid].silver;
        lblExp.text = "x" + CRConfigManager.cfg_Races[mdr.Raceid].exp;
		// A raceTime above 10 is shown as 1; 10 or less is shown as is.
		if ((float)CRConfigManager.cfg_Races[mdr.Raceid].raceTime > 10)
			lblNum.text = "1";
		else
        	lblNum.text = CRConfigManager.cfg_Races[mdr.Raceid].raceTime.ToString();
    }
}
