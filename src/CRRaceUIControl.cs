/*
 * Links race buttons to the player's car control and keeps the race HUD updated. Init stores the
 * dial and looks up the top bar and tip panels, and must run before the other methods, which use
 * those references directly. Button handlers forward shifts, N2O and QTE to CRSceneRace's
 * controlPlayer and set isOnPress, while the QTE and tip methods only drive the panels. ResetN2o
 * fills the tank and starts a coroutine that fills the N2O button's cooldown over cdTime seconds.
 */
using VALDENOR.Car;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CRRaceUIControl : MonoBehaviour
{

    public bool isPowerOn = false;
    public bool isOnPress = false;
    public float cdTime = 5f;
    UI_carDial mDial;
    UI_carRaceTop mRaceTop;
    UI_carRaceTip mRaceTip;
	
    public void Init(UI_carDial ui)
    {
        mDial = ui;

        mRaceTop = CRUIManager.getUI("UI_carRaceTop") as UI_carRaceTop;
        mRaceTip = CRUIManager.getUI("UI_carRaceTip") as UI_carRaceTip;
    }

    public static string getUIDialByType(uint type)
    {
        return CRConfigManager.cfg_Dials[type].model;
    }


    /// <summary>
    /// 是否加载成功
    /// </summary>
    /// <returns></returns>
    public bool isLoadOK()
    {
        // Only the dial and top bar count; the tip panel's load state is not checked.
        if (mDial.isLoadOK && mRaceTop.isLoadOK)
        {
            return true;
        }
        return false;
    }

    public void initData(PlayerControl carControl)
    {
        mDial.initData(carControl);
    }

    public void setN2oDisEnable()
    {
        mDial.hideN2o();
    }




    public void update()
    {
        // Each panel refreshes only while it is enabled and shown.
        if (mDial.enabled && mDial.isShow())
        {
            mDial.updateValue();
        }

        if (mRaceTop.enabled && mRaceTop.isShow())
        {
            mRaceTop.updateValue();
        }

    }



    /// <summary>
    /// 启动油门
    /// </summary>
    public void OnStartPress()
    {
        isPowerOn = true;
        isOnPress = true;
    }
    public void onStartRelease()
    {
        // Release clears isPowerOn but leaves isOnPress set; nothing in this class ever sets
        // isOnPress back to false.
        isPowerOn = false;
    }
    public void ShiftUp()
    {
        CRSceneRace.instance.controlPlayer.ExecuteGearUp();
        isOnPress = true;
    }
    public void ShiftDown()
    {
        CRSceneRace.instance.controlPlayer.ExecuteGearDown();
    }
    public void startN20()
    {
        CRSceneRace.instance.controlPlayer.ExecuteUseNo2();
        isOnPress = true;
    }
    public void endN20()
    {
        CRSceneRace.instance.controlPlayer.ExecuteEndNo2();
    }
    public void enableQTE()
    {
        CRSceneRace.instance.controlPlayer.enableQTE();
        isOnPress = true;
    }
    public void disenableQTE()
    {
        CRSceneRace.instance.controlPlayer.disenableQTE();
    }
    public void setDialEnable(bool flag)
    {
        mDial.setDialEnable(flag);
    }

    public void showGearUpTip(GearState state)
    {
        mRaceTip.showGearUpTip(state);
    }

    public void gameStart()
    {
        mDial.gameStart();
        mRaceTop.SetN2oState(false);
    }

    public void showQTE(int direction)
    {
        mDial.showQTE(direction);
        mRaceTip.endTipScale();
    }

    public void hideQTE(int direction)
    {
        mDial.hideQTE(direction);
    }

    public void endQTE()
    {
        mDial.hideQTE((int)QTEDirection.left);
        mDial.hideQTE((int)QTEDirection.right);
        mRaceTip.closeTipTime();
    }

    public void showQTETime(float value)
    {
        mRaceTip.showTipTime(value);
    }
    public void showQTEResult(int result)
    {
        mRaceTip.showQTEResult(result);
    }

    public void showQTETip(int direction,int type)
    {
        mRaceTip.showQteTip(direction,type);
    }
    public void hideQTETip()
    {
        mRaceTip.closeTipTime();
    }

    /// <summary>
    /// 重置N2o
    /// </summary>
    public void ResetN2o()
    {
        CRSceneRace.instance.controlPlayer.fillUpN2o();
        SetN2oCD();
        mRaceTop.SetN2oState(true,true);
    }

    #region N2O冷却相关
    /// <summary>
    /// 设置N2o按钮CD
    /// </summary>
    public void SetN2oCD()
    {
        mRaceTop.SetN2oCD();
        // Each call starts its own SetCD run alongside any that are still going.
        StartCoroutine("SetCD");
    }

    /// <summary>
    /// CD计算器
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetCD()
    {
        float fillNum = 0;

        // fillNum counts elapsed seconds, e.g. with cdTime 5 the panel gets (2, 5) after 2 s;
        // StopCDCount runs once the time is up.
        while (fillNum < cdTime)
        {
            fillNum += Time.deltaTime;
            mRaceTop.SetCDSpriteFillNum(fillNum, cdTime);
            yield return 0;
        }

        mRaceTop.StopCDCount();
    }
    #endregion
}
