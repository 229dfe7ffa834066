/*
 * Fills the race result screen from the race manager's latest result and animates it. Show(true)
 * copies CRRaceManager.raceResult into result and calls SetValue before the base class shows the
 * panel. SetValue writes the reward and time labels, picks the win or fail icon and both car
 * sprites, and starts SetCarAnimation. Times in the result are in hundredths of a second, while
 * the AI finish time comes from the race scene as seconds, so the two are formatted differently.
 * StartRightLabelAni fades the six reward captions in one after another. Both buttons stop the car
 * tweens and hide the panel before heading back to the garage scene.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR;
using System.Collections.Generic;

public class UI_carResult : CRBaseUI
{
    public static UI_carResult instance;
    private Msg.RaceMapResult result;

    private UILabel lblMyTime;
    private UILabel lblEnemyTime;
    private UILabel lblMyBest;
    private UILabel lblRankBest;
    private UILabel lblPerfectStart;        
    private UILabel lblPerfectShift;        
    private UILabel lblPerfectTurn;         
    private UILabel lblApperance;           
    private UILabel lblBase;               
    private UILabel lblExtra;               
    private UILabel lblMoney;               
    private UILabel lblExp;

    private UISprite resultIco;
    private UISprite enemyCar;
    private UISprite myCar;

    /// <summary>
    /// Holds the six "Label" widgets under obj1 to obj6, in that order. StartRightLabelAni walks
    /// through them using alphaIndex.
    /// </summary>
    private List<UILabel> alphaLblList;
    private int alphaIndex;


    public override void OnStart()
    {
        instance = this;
        groupID = 5;
        // Show(false) touches no labels, so it can run before Init caches them.
        Show(false);
        Init();
    }
    void Init()
    {
        alphaLblList = new List<UILabel>();


        lblRankBest = transform.FindChild("panelResult/gameInfo/objAllBest/labRankBest").GetComponent<UILabel>();
        lblEnemyTime = transform.FindChild("panelResult/gameInfo/objEmenyInfo/labEnemyTime").GetComponent<UILabel>();
        lblMyBest = transform.FindChild("panelResult/gameInfo/objMyBest/labBestgrade").GetComponent<UILabel>();
        lblMyTime = transform.FindChild("panelResult/gameInfo/objMyInfo/labMyTime").GetComponent<UILabel>();
        lblPerfectStart = transform.FindChild("panelResult/objMoney/obj1/labInfo1").GetComponent<UILabel>();
        lblPerfectShift = transform.FindChild("panelResult/objMoney/obj2/labInfo1").GetComponent<UILabel>();
        lblPerfectTurn = transform.FindChild("panelResult/objMoney/obj3/labInfo1").GetComponent<UILabel>();
        lblApperance = transform.FindChild("panelResult/objMoney/obj4/labInfo1").GetComponent<UILabel>();
        lblBase = transform.FindChild("panelResult/objMoney/obj5/labInfo1").GetComponent<UILabel>();
        lblExtra = transform.FindChild("panelResult/objMoney/obj6/labInfo1").GetComponent<UILabel>();
        lblMoney = transform.FindChild("panelResult/objMoney/objAll/labMoney").GetComponent<UILabel>();
        lblExp = transform.FindChild("panelResult/objMoney/objExp/labMoney").GetComponent<UILabel>();
        enemyCar = transform.FindChild("panelResult/gameInfo/objEmenyInfo/enemyCarIco").GetComponent<UISprite>();
        myCar = transform.FindChild("panelResult/gameInfo/objMyInfo/myCarIco").GetComponent<UISprite>();
        resultIco = transform.FindChild("top/resultIco").GetComponent<UISprite>();

        for (int i = 1; i < 7; i++)
        {
            alphaLblList.Add(transform.FindChild("panelResult/objMoney/obj" + i + "/Label").GetComponent<UILabel>());
        }
    }

    public override void Show(bool bshow)
    {
        if (bshow)
        {
            // The result is read before base.Show so that the labels are filled before the panel
            // appears.
            result = CRRaceManager.raceResult;
            SetValue();
        }
        base.Show(bshow);
    }

    private void SetValue()
    {
        // Each new result restarts the label fade sequence from the first label.
        alphaIndex = 0;

        lblPerfectStart.text = result.Start.ToString();
        lblPerfectShift.text = result.Shift.ToString();
        lblMoney.text = result.Money.ToString();
        lblExp.text = result.Exp.ToString();

        // Time is in hundredths of a second. For example, 12345 is 123 whole seconds with 45 left
        // over, shown as 02:03:45.
        lblMyTime.text =  (result.Time / 100 / 60).ToString("D2") + ":" + (result.Time / 100 % 60).ToString("D2") + ":" + (result.Time % 100).ToString("D2");

        if (CRSceneRace.instance)
        {
            // A finish time of -1 means the AI has no finish time, so dashes are shown.
            if (CRSceneRace.instance.controlAI.getFinishTime() == -1)
            {
                lblEnemyTime.text = "--.--";
            }
            else
            {
                float e = CRSceneRace.instance.controlAI.getFinishTime();
                // The AI time is a float in seconds. For 83.5, the 83 whole seconds give 01:23,
                // and 8350 % 100 gives 50 hundredths.
                lblEnemyTime.text = ((uint)e / 60).ToString("D2") + ":" + ((uint)e % 60).ToString("D2") + ":" + ((uint)(e * 100) % 100).ToString("D2");
            }
        }
        else
        {
            lblEnemyTime.text = "--:--:--";
        }

        Debuger.Log("result.Allbest : " + result.Allbest);
        Debuger.Log("result.Best : " + result.Best);

        // A best time of 0 means none is recorded, so dashes are shown. The overall best below
        // follows the same rule.
        if (result.Best == 0)
        {
            lblMyBest.text = "--:--:--";
        }
        else
        {
            lblMyBest.text = (result.Best / 100 / 60).ToString("D2") + ":" + (result.Best / 100 % 60).ToString("D2") + ":" + (result.Best % 100).ToString("D2");
        }

        if (result.Allbest == 0)
        {
            lblRankBest.text = "--:--:--";
        }
        else
        {
            lblRankBest.text = (result.Allbest / 100 / 60).ToString("D2") + ":" + (result.Allbest / 100 % 60).ToString("D2") + ":" + (result.Allbest % 100).ToString("D2");
        }

        // For result type 6 both best time rows are hidden. Any other type turns them back on,
        // because the same panel is reused for every result.
        if (result.Type == 6)
        {
            lblRankBest.transform.parent.gameObject.SetActive(false);
            lblMyBest.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            lblRankBest.transform.parent.gameObject.SetActive(true);
            lblMyBest.transform.parent.gameObject.SetActive(true);
        }
        lblPerfectTurn.text = result.Turn.ToString();
        lblApperance.text = result.Showaward.ToString();
        lblBase.text = result.Baseaward.ToString();
        lblExtra.text = result.Extraaward.ToString();

        // Only a Result of 1 shows the win icon; every other value shows fail.
        resultIco.spriteName = result.Result == 1 ? "win" : "fail";
        // Like the enemy time above, this reads the race scene only when it exists.
        if (CRSceneRace.instance)
            enemyCar.spriteName = CRSceneRace.instance.controlAI.mCarInfo.carID.ToString();
        // A raceCarID of 0 means the player's current car is shown.
        if (CRRaceManager.raceCarID == 0)
        {
            myCar.spriteName = CRCarManager.currCarInfo.car_id.ToString();
        }
        else
        {
            myCar.spriteName = CRRaceManager.raceCarID.ToString();
        }

        SetCarAnimation();
    }

    public void StartRightLabelAni()
    {
        // Stops once every label has been faded in.
        if (alphaIndex == alphaLblList.Count)
        {
            return;
        }
        Hashtable hashtable = new Hashtable();
        hashtable.Add("a", 0f);
        hashtable.Add("time", 1f);

        UILabel lbl = alphaLblList[alphaIndex];
        print(lbl.transform.parent.name);
        print("alphaIndex : " + alphaIndex);
        // Every label except the last asks iTween to call this method again on this object when
        // its fade ends, which chains the six fades.
        if (alphaIndex != alphaLblList.Count - 1)
        {
            hashtable.Add("oncomplete", "StartRightLabelAni");
        }
        hashtable.Add("oncompletetarget", gameObject);

        // ColorFrom starts the label at alpha 0 and returns it to its current color over one
        // second.
        iTween.ColorFrom(lbl.gameObject, hashtable);

        alphaIndex++;
    }

    public void SetCarAnimation()
    {
        GameObject g1, g2;

        // g1 is the winner's panel and g2 is the loser's, whichever side won.
        if (result.Result == 1) //win
        {
            g1 = myCar.transform.parent.gameObject;   //窗口遮盖
            g2 = enemyCar.transform.parent.gameObject;
        }
        else  //fail
        {
            g2 = myCar.transform.parent.gameObject;   //窗口遮盖
            g1 = enemyCar.transform.parent.gameObject;
        }

        // Both panels are first placed at local x 0. That makes x 0 the end point of the MoveFrom
        // below, even if an earlier tween was stopped partway.
        g1.transform.localPosition = new Vector3(0, g1.transform.localPosition.y, g1.transform.localPosition.z);
        g2.transform.localPosition = new Vector3(0, g2.transform.localPosition.y, g2.transform.localPosition.z);

        Hashtable hashtable = new Hashtable();
        hashtable.Add("x", 900f);
        hashtable.Add("speed", 300f);
        hashtable.Add("islocal", true);
        // Both panels slide in from local x 900. The winner moves at speed 300 and the loser at
        // 200, so the winner arrives first.
        iTween.MoveFrom(g1, hashtable);

        Hashtable hashtable1 = new Hashtable();
        hashtable1.Add("x", 900f);
        hashtable1.Add("speed", 200f);
        hashtable1.Add("islocal", true);
        iTween.MoveFrom(g2, hashtable1);
    }

    public void OnButtonClick(GameObject go)
    {
        OnBtnClick(go);
        string name = go.name;

        if (name == "btnBack")
        {
            Debuger.Log("click back btn");
            // The tweens are stopped before hiding, so the car panels do not keep moving on a
            // hidden screen.
            StopTween();
            Show(false);
            // The UI stack is popped and the scene changed only when the current scene is not
            // already the garage.
            if (CRSceneManager.currSceneType != CRSceneType.CST_Garage)
            {
                CRUIManager.uiStacks.Pop();
                CRSceneManager.instance.ChangeScene(CRSceneType.CST_Garage);
            }
        }
        else if (name == "btnGoon")
        {
            StopTween();
            Show(false);
            if (result.Type == 6)//新手教程
            {
                // For type 6 the UI stack is popped only when DailyTime is 0.
                if (CRPlayerManager.mPlayerData.DailyTime == 0)
                    CRUIManager.uiStacks.Pop();                    
            }
            else if (result.Type == 5)//梯赛刷新
            {
                CRLadderManager.instance.SendRequestForAllLadders();
            }

            if (CRSceneManager.currSceneType != CRSceneType.CST_Garage)
            {                
                CRSceneManager.instance.ChangeScene(CRSceneType.CST_Garage);
            }
        }
    }

    /// <summary>
    /// Stops any running tweens on both car panels, regardless of which side won.
    /// </summary>
    private void StopTween()
    {
        GameObject g1, g2;

        g1 = myCar.transform.parent.gameObject;   //窗口遮盖
        g2 = enemyCar.transform.parent.gameObject;
        iTween.Stop(g1);
        iTween.Stop(g2);
    }
}
