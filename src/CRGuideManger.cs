/*
 * Drives a step-by-step guide whose steps come from CRConfigManager.mGuides, keyed by step ID.
 * GuideShow records the active step in static fields other code reads (which window and control
 * may be clicked, and the step type). It then shows the matching UI and appends the ID to
 * mGuideList, so GuideShow skips that step afterwards. NextGuide reports stage progress for
 * certain step IDs, hides the overlay windows and follows the step's nextID. When a target window
 * must appear first, it waits for it in a coroutine. PassGuide ends the guide by telling the
 * server and clearing the click restrictions.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using System.Collections.Generic;

public class CRGuideManger : MonoBehaviour {

    public static CRGuideManger instance;
    public static uint nowGuideID=0;
    /// <summary>
    /// Set from the step's uiName, and reset to empty when the guide ends or is skipped.
    /// </summary>
    public static string canClickUI = string.Empty;
    /// <summary>
    /// Holds only the last segment of the step's slash-separated control path.
    /// </summary>
    public static string canClickControl = string.Empty;
    public static int guideType = 0;
    public static bool isNewPlayer = true;
    public static List<uint> mGuideList=new  List<uint>();
    public static CRCarManager.CarInfo guideCar;
    void Awake()
    {
        if (instance != null)
        {
            Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        instance = this;
    }

    /// <summary>
    /// Shift+1 opens UI_carDuihua directly, whatever the guide state.
    /// </summary>
    void Update()
    {
        if(Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Alpha1))
        {
            
            CRUIManager.instance.Show2DUI("UI_carDuihua");
        
        } 
    }

    //控制UI显示
    public void GuideShow(uint gID)
    {
        // The checks run in order: guide mode off, step already done, step not configured. Any one
        // of them makes the call do nothing.
        if (!CRGameStart.instance.isGuide)
        {
            return;
        }
        if (isDo(gID))
        {
            return;
        }
        if (!CRConfigManager.mGuides.ContainsKey(gID))
        {
            return;
        }

        nowGuideID = gID;
        CRConfigManager.guideInfo oneGinfo = CRConfigManager.mGuides[gID];
        
        canClickUI = oneGinfo.uiName;
        Debuger.Log("@@------>nowGuideID=" + nowGuideID + ",canClickUI=" + canClickUI);
        // Example: controlName "Panel/Grid/BtnOk" splits into 3 parts and gives canClickControl
        // "BtnOk"; a name with no slash is used whole.
        string[] key=oneGinfo.controlName.Split('/');
        canClickControl = key[key.Length-1];
        guideType = (int)oneGinfo.gType;
        // Type 1 opens the shared UI_Guide overlay, type 2 configures UI_Guide2 in place, and type
        // 3 opens the step's own window. Other types only update the fields.
        if ((int)oneGinfo.gType == 1)
        {
            CRUIManager.instance.Show2DUI("UI_Guide");
      
        }
        else if ((int)oneGinfo.gType == 2)
        { 
           
            UI_Guide2.instance.SetGuide();
        }
        else if ((int)oneGinfo.gType == 3)
        {

            CRUIManager.instance.Show2DUI(oneGinfo.uiName);
        }
        // The ID is added after the UI call, so the step is marked done even for a type with no
        // branch above.
        mGuideList.Add(nowGuideID);
    }
    //判断该ID步骤是否已经执行过
    public bool isDo(uint gID)
    {
        // Linear search of mGuideList; the result is true when the ID has been shown before.
        bool IDState = false;
        int doExist = CRGuideManger.mGuideList.IndexOf(gID);
        if (doExist < 0)
        {
            IDState = false;
        }
        else
        {
            IDState = true;
        }
        return IDState;
    }
    //跳过引导
    public void PassGuide()
    {
        // The server is told first, then local state drops the click restrictions; nowGuideID is
        // left as it is.
        NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_GuideOver);
        canClickUI = string.Empty;
        canClickControl = string.Empty;
        isNewPlayer = false;
    }

    //下一步引导
    public void NextGuide()
    {
        Debuger.Log("#------->nowGuideID=" + nowGuideID);
        // 0 means no step is active, so there is nothing to advance.
        if (nowGuideID == 0)
        {
            return;
        }
        // Six specific step IDs each raise the player's GuideState to the next stage and send that
        // stage to the server before moving on.
        if (nowGuideID == 2003)
        {
            CRPlayerManager.mPlayerData.GuideState = 2;
            NetworkMgr.m_pSend.SEND_CG_REQ_GET_GUIDESTAGE(2);
        }
        else if (nowGuideID == 2013)
        {
            CRPlayerManager.mPlayerData.GuideState = 3;
            NetworkMgr.m_pSend.SEND_CG_REQ_GET_GUIDESTAGE(3);
        }
        else if (nowGuideID == 2024)
        {
            CRPlayerManager.mPlayerData.GuideState = 4;
            NetworkMgr.m_pSend.SEND_CG_REQ_GET_GUIDESTAGE(4);
        }
        else if (nowGuideID == 2036)
        {
            CRPlayerManager.mPlayerData.GuideState = 5;
            NetworkMgr.m_pSend.SEND_CG_REQ_GET_GUIDESTAGE(5);
        }
        else if (nowGuideID == 2043)
        {
            CRPlayerManager.mPlayerData.GuideState = 6;
            NetworkMgr.m_pSend.SEND_CG_REQ_GET_GUIDESTAGE(6);
        }
        else if (nowGuideID == 2056)
        {
            CRPlayerManager.mPlayerData.GuideState = 7;
            NetworkMgr.m_pSend.SEND_CG_REQ_GET_GUIDESTAGE(7);
        } 
        // Both overlays are hidden on every advance; the next step shows what it needs.
        UI_Guide2.instance.Show(false);
        UI_Guide4.instance.Show(false);

        uint guideID = 0;

        // For this step the next ID does not come from config. It is 2100 plus returnLock(), so 3
        // gives 2103, and a result of 0 ends the guide.
        if (nowGuideID == 2054)
        {
            if (CRPlayerManager.instance.returnLock() != 0)
            {
                guideID = (uint)(2100 + CRPlayerManager.instance.returnLock());
            }
        }
        else
        {
            // Precondition: nowGuideID must be a key in mGuides, because the indexer is used
            // without a check.
            CRConfigManager.guideInfo oneGinfo = CRConfigManager.mGuides[nowGuideID];
            guideID = oneGinfo.nextID;
        }

        // A next ID of 0 ends the guide, clearing the restrictions and the active step.
        if (guideID == 0)
        {
            canClickUI = string.Empty;
            canClickControl = string.Empty;
            nowGuideID = 0;
            return;
        }
        CRConfigManager.guideInfo nextGuide = CRConfigManager.mGuides[guideID];        
        // Type 2 steps other than UI_carGrade wait until their window is shown before GuideShow
        // runs.
        if ((int)nextGuide.gType == 2 && nextGuide.uiName!="UI_carGrade")
        {
            StartCoroutine(WaitUI(nextGuide.uiName, guideID));
        }
        else
        {
            if (guideID != 0)
            {
                GuideShow(guideID);
            }
            else
            {
                canClickUI = string.Empty;
                canClickControl = string.Empty;
            }
        }
    }
    //等待某一界面
    IEnumerator WaitUI(string uiname, uint nextID)
    {
        // Polls once per frame, through yield return 0, until CRUIManager reports the window as
        // shown.
        while (!CRUIManager.isUIShow(uiname))
        {
            yield return 0;
        }
        if (nextID != 0)
        {
            GuideShow(nextID);
        }
        else
        {
            canClickUI = string.Empty;
            canClickControl = string.Empty;
        }
    }

    //等待其上有某控件
    public void WaitControl()
    {
        StartCoroutine(WaitControl_());
    }
    IEnumerator WaitControl_()
    {
        // Reads the current step's window and polls each frame until a child exists at the
        // configured control path; once it is found, the coroutine simply ends.
        CRConfigManager.guideInfo oneGinfo = CRConfigManager.mGuides[nowGuideID];
        Transform uiW = CRUIManager.mUIScript[oneGinfo.uiName].gameObject.transform;
        while (!uiW.Find(oneGinfo.controlName))
        {
            yield return 0;
        }
    }
}
