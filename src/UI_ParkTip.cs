/*
 * Shows a tooltip for one parked car, placed next to the mouse cursor. OnStart caches the child
 * widgets, and it must run before ShowInfo, which reads them. ShowInfo makes the panel visible and
 * positions it with UpPos. It then fills the car and brand icons, the names and the elapsed
 * parking time from CRCarParkManager and the config tables. The silver and gold amounts are hourly
 * income scaled by that elapsed time, which is capped at twelve hours.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Msg;

/// <summary>
/// 停车提示
/// </summary>
public class UI_ParkTip : CRBaseUI
{
    /// <summary>
    /// Set in OnStart so other code can reach the tip without a reference.
    /// </summary>
    public static UI_ParkTip instance;

    private UISprite icoCar;
    private UISprite icoBrand;
    private UILabel labCarName;
    private UILabel labMake;
    private UILabel labOut;
    private UILabel labGold;
    private UILabel labSilver;
    private UILabel labName;
    private UILabel labTime;

    /// <summary>
    /// Added to the mouse position before UpPos clamps it to the screen.
    /// </summary>
    public Vector3 offset = new Vector3(20, 0, 0);

    public override void OnStart()
    {
        instance = this;
        icoCar = transform.Find("icoCar").GetComponent<UISprite>();
        icoBrand = transform.Find("icoBrand").GetComponent<UISprite>();
        labCarName = transform.Find("labCarName").GetComponent<UILabel>();
        labMake = transform.Find("labMake").GetComponent<UILabel>();
        labOut = transform.Find("labOut").GetComponent<UILabel>();
        labName = transform.Find("objStage/labName").GetComponent<UILabel>();
        labTime = transform.Find("objStage/labTime").GetComponent<UILabel>();
        labGold = transform.Find("objStage/objMoney/labGold").GetComponent<UILabel>();
        labSilver = transform.Find("objStage/objMoney/labSilver").GetComponent<UILabel>();
    }

    /// <summary>
    /// index is a key into CRCarParkManager.m_CarParks, not a list position.
    /// </summary>
    public void ShowInfo(uint index)
    {
        Show(true);
        UpPos();
        MsgCar car = CRCarParkManager.m_CarParks[index].Car;
        uint id = car.Carsdb.Modelid;
        CRUIManager.instance.setSpriteIco(icoCar, "Atlas_Cars", id + "", true);
        uint brandId = CRConfigManager.cfg_Cars[id].car_brand;
        string name = CRConfigManager.cfg_Brands[brandId].ico + "1";
        CRUIManager.instance.setSpriteIco(icoBrand, "Atlas_Carlogo", name);
        string carName = CRConfigManager.cfg_Cars[id].car_name;
        labCarName.text = carName;
        labName.text = CRCarParkManager.m_CarParks[index].Name;
        // Seconds parked. The cap tests whole hours, so 46000 s (hour 12) stays as it is, while
        // 47000 s (hour 13) becomes 43200.
        int time = (int)(CRTimeManager.getNowTime() - CRCarParkManager.m_CarParks[index].Starttime);
        int hour = time / 3600;
        if (hour > 12) time = 12 * 3600;
        labTime.text = Util.TimeToStr(time);
        ParkIncom income = CRCarParkManager.GetParkIncom(car);
        // Config ratios become display percentages, e.g. makePro 5 shows "20%" and outPro 2 shows
        // "50%".
        labMake.text = income.makePro * 4 + "%";
        labOut.text = income.outPro * 25 + "%";
        // Hourly rate times elapsed seconds divided by 3600, e.g. a rate of 120 over 5400 s shows
        // 180.
        labSilver.text = (int)(income.silverIncom * time / 3600) + "";
        labGold.text = (int)(income.goldIncom * time / 3600) + "";
    }

    public void UpPos()
    {
        // Input.mousePosition has its origin at the bottom-left. With a 1280x720 screen and the
        // mouse at (1200,100): adding the offset gives x 1220, which is clamped to 1060; y is
        // raised to 250; centring gives (420,-110).
        Vector3 v = Input.mousePosition;
        v += offset;
        if (v.x + 220 > Screen.width) v.x = Screen.width - 220;
        if (v.y - 250 < 0) v.y = 250;
        v.x -= Screen.width * .5f;
        v.y -= Screen.height * .5f;
        v.z = -8;
        transform.localPosition = v;
    }
}
