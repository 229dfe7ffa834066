/*
 * Lets the player pick an owned car for a race described by a GameInfo, then sends the race-start
 * request. SetWith picks a filter by race type, and the filter methods fill AllCarIDs. CheckShow
 * then either opens the panel and pages the list, or shows a message when no car qualifies.
 * SetCars fills four fixed slots for the current page, and chooseID tracks the selected car, whose
 * details SetValue shows.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Race request passed to SetWith. Depending on the race type, carID or rID may serve as a tier
/// filter. Value is passed unchanged to the start request.
/// </summary>
public class GameInfo {
    public CarRaceType type;
    public uint rID;
    public string Value;
    public uint carID;
}

public class UI_carChoose : CRBaseUI {
    public class OneCar {
        public GameObject objCar;
        public UISprite icoCar;
        public UILabel labCar;
    }

    public static UI_carChoose instance;
    OneCar[] AllCarObj = new OneCar[4];
    UILabel labPage;
    UISprite icoChoose;
    UISprite icoChooseCar;
    UILabel labCarName;
    UISprite icoTier;
    UILabel labCD;
    UILabel labPro;

    UIToggle Checkbox;

    public uint chooseID = 0;

    GameInfo mGameInfo;

    List<uint> AllCarIDs = new List<uint>();
    int count = 1;
    int nowPage = 1;

    /// <summary>
    /// Start flag sent with the race request. CheckBox flips it, and SetWith resets it to true.
    /// </summary>
    bool isStart = true;

    public override void OnStart() {
        instance = this;
        groupID = 4;
        for (int i = 0; i < 4; i++) {
            OneCar singleCar = new OneCar();
            singleCar.objCar = transform.Find("objCars/objCar" + (i + 1)).gameObject;
            NGUITools.SetActive(singleCar.objCar, false);
            singleCar.icoCar = singleCar.objCar.transform.Find("btnCar" + (i + 1) + "/Background").GetComponent<UISprite>();
            singleCar.labCar = singleCar.objCar.transform.Find("labCar").GetComponent<UILabel>();
            AllCarObj[i] = singleCar;
        }

        labPage = transform.Find("objCars/labPage").GetComponent<UILabel>();
        icoChoose = transform.Find("objCars/icoChoose").GetComponent<UISprite>();
        icoChooseCar = transform.Find("objChooseCar/icoChooseCar").GetComponent<UISprite>();
        labCarName = transform.Find("objChooseCar/labCarName").GetComponent<UILabel>();
        icoTier = transform.Find("objChooseCar/icoTier").GetComponent<UISprite>();
        labCD = transform.Find("objChooseCar/labCD").GetComponent<UILabel>();
        labPro = transform.Find("objChooseCar/labPro").GetComponent<UILabel>();
        Checkbox = transform.Find("Checkbox").GetComponent<UIToggle>();
    }

    public override void Show(bool bshow) {
        if (bshow) {
            // The selection marker stays hidden until SetChoose places it on a slot.
            icoChoose.enabled = false;
        }
        base.Show(bshow);
    }

    protected override void showUpdate() {
        base.showUpdate();
        if (chooseID > 0)
            SetValue(chooseID);
    }

    public void SetValue(uint carID) {
        CRUIManager.instance.setSpriteIco(icoChooseCar, "Atlas_Cars", carID.ToString());
        labCarName.text = CRConfigManager.cfg_Cars[carID].car_name;
        icoTier.spriteName = "t" + CRConfigManager.cfg_Cars[carID].car_tier;

        CRCarManager.CarInfo tCarInfo = CRCarManager.ownCars[carID];
        // A RepairState of 1 shows a red message word. Otherwise the green label shows RepairCd
        // over the configured repair value, for example 30/120.
        if (tCarInfo.carData.Carsdb.RepairState == 1) {
            labCD.color = Color.red;
            labCD.text = CRConfigManager.mWords[158];
        } else {
            uint time = tCarInfo.carData.Carsdb.RepairCd;
            int repairTime = (int)CRConfigManager.cfg_Cars[tCarInfo.car_id].car_repair;
            labCD.color = Color.green;
            labCD.text = time + "/" + repairTime;
        }

        // The result of CalcChangePro is truncated to an integer before the percent sign is added.
        labPro.text = ((int)CRCarManager.instance.CalcChangePro(tCarInfo)).ToString() + "%";
        chooseID = carID;
    }

    public void CheckBox(GameObject go) {
        // The box is set to the opposite of the old flag and then the flag is flipped, so
        // afterwards Checkbox.value equals isStart.
        if (isStart)
            Checkbox.value = false;
        else
            Checkbox.value = true;
        isStart = !isStart;
    }

    public void SetWith(GameInfo oGame) {
        mGameInfo = oGame;
        isStart = true;
        NGUITools.SetActive(Checkbox.gameObject, false);
        // Practice shows the checkbox and filters by tier using carID. Daily filters by tier using
        // rID, and Ladder offers every owned car. Other types offer the single car in carID when
        // it is non-zero, otherwise the tier configured for race rID.
        if (mGameInfo.type == CarRaceType.CRT_Practice) {
            NGUITools.SetActive(Checkbox.gameObject, true);
            isStart = true;
            Checkbox.value = true;
            SetWithTier(oGame.carID);
        } else if (mGameInfo.type == CarRaceType.CRT_Daily) {
            SetWithTier(mGameInfo.rID);
        } else if (mGameInfo.type == CarRaceType.CRT_Ladder) {
            SetWithAll();
        } else {
            if (mGameInfo.carID != 0) {
                SetWithID(mGameInfo.carID);
            } else {
                uint tier = (uint)CRConfigManager.cfg_Races[mGameInfo.rID].tier;
                SetWithTier(tier);
            }
        }
    }

    public void SetWithAll() {
        AllCarIDs.Clear();
        // The current car is listed first, so it lands in slot 1 of page 1. Other owned cars
        // follow in ownCars enumeration order.
        uint curID = (uint)CRCarManager.currCarInfo.car_id;
        AllCarIDs.Add(curID);
        foreach (uint one in CRCarManager.ownCars.Keys) {
            if (one != curID)
                AllCarIDs.Add(one);
        }

        CheckShow();
    }

    public void SetWithTier(uint tier) {
        AllCarIDs.Clear();
        uint curID = (uint)CRCarManager.currCarInfo.car_id;
        // The current car leads the list only when its tier matches. An empty result makes
        // CheckShow show a message instead of the panel.
        if (CRConfigManager.cfg_Cars[curID].car_tier == tier)
            AllCarIDs.Add(curID);
        foreach (uint one in CRCarManager.ownCars.Keys) {
            if (one != curID) {
                if (CRConfigManager.cfg_Cars[one].car_tier == tier)
                    AllCarIDs.Add(one);
            }
        }

        CheckShow();
    }

    public void SetWithID(uint cID) {
        AllCarIDs.Clear();
        // A car that is not in ownCars leaves the list empty.
        if (CRCarManager.ownCars.ContainsKey(cID))
            AllCarIDs.Add(cID);
        CheckShow();
    }

    public void CheckShow() {
        if (AllCarIDs.Count > 0) {
            Show(true);
            SetCout();
        } else {
            UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[114]);
        }
    }

    public void SetCout() {
        // The page count rounds up. For 9 cars, 9 / 4 = 2, plus 1 for the remainder, gives 3
        // pages.
        count = AllCarIDs.Count / 4;
        if (AllCarIDs.Count % 4 != 0)
            count++;
        nowPage = 1;
        SetCars();
    }

    public void SetCars() {
        // The first car on the page is selected by default. If the current car is on this page,
        // the loop below moves the selection and details to it.
        chooseID = AllCarIDs[(nowPage - 1) * 4];
        SetChoose(0);
        SetValue(chooseID);

        labPage.text = nowPage + "/" + count;
        // The loop covers indexes (nowPage-1)*4 to nowPage*4-1, and i % 4 picks the slot. With 9
        // cars on page 3, index 8 fills slot 0 and slots 1 to 3 are hidden.
        for (int i = (nowPage - 1) * 4; i < nowPage * 4; i++) {
            int dex = i % 4;
            if (i > AllCarIDs.Count - 1) {
                NGUITools.SetActive(AllCarObj[dex].objCar, false);
            } else {
                NGUITools.SetActive(AllCarObj[dex].objCar, true);
                uint cid = AllCarIDs[i];
                CRUIManager.instance.setSpriteIco(AllCarObj[dex].icoCar, "Atlas_Cars", cid.ToString());
                AllCarObj[dex].labCar.text = CRConfigManager.cfg_Cars[cid].car_name;
                if (cid == CRCarManager.currCarInfo.car_id) {
                    SetChoose(dex);
                    SetValue(cid);
                }
            }
        }
    }

    public void SetChoose(int index) {
        icoChoose.enabled = true;
        Vector3 pos = AllCarObj[index].objCar.transform.localPosition;
        icoChoose.transform.localPosition = new Vector3(pos.x, pos.y, -1);
    }

    public void Clear() {
        for (int i = 0; i < 4; i++) {
            NGUITools.SetActive(AllCarObj[i].objCar, false);
        }
    }

    public void OnButtonClick(GameObject go) {
        string n = go.name;
        if (n == "btnClose")
            Show(false);
        if (n.Contains("btnCar")) {
            // On page 2, btnCar3 selects AllCarIDs[(2-1)*4 + (3-1)] = AllCarIDs[6], the seventh
            // car.
            int index = int.Parse(n.Replace("btnCar", string.Empty));
            chooseID = AllCarIDs[(nowPage - 1) * 4 + (index - 1)];
            SetChoose(index - 1);
            SetValue(chooseID);
        }
        // The request is sent only when canStartRace accepts the chosen car. With isStart set, the
        // stored result time and three score entries are reset to zero before the guide advances.
        if (n == "btnOperate" && CRRaceManager.canStartRace(chooseID)) {
            NetworkMgr.m_pSend.SEND_CG_REQ_RACE_START(
                mGameInfo.type, 
                mGameInfo.rID, 
                mGameInfo.Value, 
                chooseID,
                isStart
            );
            
            if(isStart)
            {
				CRRaceManager.raceResult.Time = 0;
				
				List<int> temp = new List<int>();
				temp.Add(0);
				temp.Add(0);
				temp.Add(0);
				
				CRRaceManager.raceScore = temp;
			} 
			
            CRGuideManger.instance.NextGuide();
        }
        if(n == "btnRight" && nowPage < count)
        {
            nowPage++;
            SetCars();
        }
        if(n == "btnLeft" && nowPage > 1)
        {
            nowPage--;
            SetCars();
        }
    }
}
