/*
 * Side panel showing at most two current tasks, one per task type, that slides in and out. setData
 * rebuilds both slots from CRTaskManager.allTask and the CRConfigManager task table. It records in
 * isJ1/isJ2 whether each slot's task has State 2, and calls setHide to move the panel. setData
 * runs on show and on every "TaskChange" broadcast. Clicks either toggle the slide, submit a task,
 * or open the map UIs aimed at task 1's target.
 */
using UnityEngine;
using Msg;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_MapTask : CRBaseUI
{
    public static UI_MapTask instance;
    /// <summary>
    /// Reward sprites whose visibility follows isJ1/isJ2 while the panel is open.
    /// </summary>
    UISprite jiangli1, jiangli2;

    UILabel task1_text;
    UILabel task1_num;
    UISprite task1_state;
    /// <summary>
    /// Id of the task currently shown in slot 1, or 0 when none; used by the task1 click.
    /// </summary>
    uint task1;

    UILabel task2_text;
    UILabel task2_num;
    UISprite task2_state;
    uint task2;

    /// <summary>
    /// True when the matching slot's task has State 2; drives the reward sprites and the flash
    /// icon.
    /// </summary>
    bool isJ1;
    bool isJ2;

    bool isHide;
    UISprite ico_flash;
    UISprite btn_open;
    UISprite btn_close;

    public override void OnStart()
    {
        instance = this;
        jiangli1 = transform.FindChild("Sprite1").GetComponent<UISprite>();
        // isJ1/isJ2 are still false on first start, so both reward sprites begin hidden.
        jiangli1.enabled = isJ1;
        jiangli2 = transform.FindChild("Sprite2").GetComponent<UISprite>();
        jiangli2.enabled = isJ2;
        task1_text = transform.FindChild("task1/Labeinfo").GetComponent<UILabel>();
        task1_num = transform.FindChild("task1/Label2").GetComponent<UILabel>();
        task1_state = transform.FindChild("task1/Sprite").GetComponent<UISprite>();
        task2_text = transform.FindChild("task2/Labeinfo").GetComponent<UILabel>();
        task2_num = transform.FindChild("task2/Label2").GetComponent<UILabel>();;
        task2_state = transform.FindChild("task2/Sprite").GetComponent<UISprite>();
        ico_flash = transform.FindChild("ico_flash").GetComponent<UISprite>();
        btn_close = transform.FindChild("btn_close").GetComponent<UISprite>();
        btn_open = transform.FindChild("btn_open").GetComponent<UISprite>();
    }


    public override void Show(bool bshow)
    {
        if (bshow)
        {
            // Fills the slots before subscribing, so the panel is current even if no "TaskChange"
            // arrives.
            setData();
            Messenger.AddListener("TaskChange", setData);
        }
        else
        {
            // The listener is kept when CRUIManager still reports the task UI as shown, so task
            // changes keep updating this panel.
            if (!CRUIManager.instance.isShowTaskUI())
            {
                if (Messenger.eventTable.ContainsKey("TaskChange"))
                {
                    Messenger.RemoveListener("TaskChange", setData);
                }
            }
        }
        base.Show(bshow);
    }

    public void setData()
    {
        task1_num.text = string.Empty;
        task1_text.text = string.Empty;
        task1_state.enabled =  false;
        task2_num.text = string.Empty;
        task2_text.text = string.Empty;
        task2_state.enabled = false;

        // Everything is reset before the loop, so a slot with no matching open task ends blank
        // with id 0.
        jiangli1.enabled = false;
        jiangli2.enabled = false;
        isJ1 = false;
        isJ2 = false;
        task1 = 0;
        task2 = 0;
        foreach (uint id in CRTaskManager.allTask.Keys)
        {
            // Tasks with State 3 or higher are skipped. If several open tasks share a type, the
            // last one iterated fills that slot.
            if (CRTaskManager.allTask[id].State >= 3)
            {
                continue;
            }
            else
            {
                if ((int)CRConfigManager.cfg_allTask[id].taskType == 1)
                {
                    task1_text.text = CRConfigManager.cfg_allTask[id].taskContent;
                    task1_num.text = "(" + CRTaskManager.allTask[id].Evnum + "/" + CRConfigManager.cfg_allTask[id].taskCondition + ")";
                    Debuger.Log("================task1 = " + id);
                    task1 = id;
                    // State 2 shows the slot's state sprite and marks the reward as available.
                    if (CRTaskManager.allTask[id].State == 2)
                    {
                        task1_state.enabled = true;
                        isJ1 = true;
                    }
                    else
                    {
                        task1_state.enabled = false;
                        isJ1 = false;
                    }
                }
                else if ((int)CRConfigManager.cfg_allTask[id].taskType == 2)
                {
                    task2_text.text = CRConfigManager.cfg_allTask[id].taskContent;
                    task2_num.text = "(" + CRTaskManager.allTask[id].Evnum + "/" + CRConfigManager.cfg_allTask[id].taskCondition + ")";
                    task2 = id;
                    if (CRTaskManager.allTask[id].State == 2)
                    {
                        task2_state.enabled = true;
                        isJ2 = true;
                    }
                    else
                    {
                        task2_state.enabled = false;
                        isJ2 = false;
                    }
                }
                // The panel is opened when either slot has State 2 and slid away otherwise. If no
                // task passes the filter, setHide is not called and the position stays as it was.
                isHide = !(isJ1 || isJ2);
                setHide(isHide);
            }
        }
    }

    public void setHide(bool Hide)
    {
        Vector3 v = this.transform.localPosition;
        if (Hide)
        {
            // Hidden means x = -274 + 11 = -263, leaving part of the panel on screen, with
            // btn_open shown.
            this.transform.localPosition = new Vector3(-274 + 11, v.y, v.z);
            jiangli1.enabled = false;
            jiangli2.enabled = false;
            btn_open.enabled = true;
            btn_close.enabled = false;
            // The flash icon is turned on only when a reward is waiting; otherwise its current
            // state is left unchanged.
            if (isJ1 || isJ2)
            {
                ico_flash.enabled = true;
            }
        }
        else
        {
            this.transform.localPosition = new Vector3(0, v.y, v.z);
            btn_close.enabled = true;
            btn_open.enabled = false;
            // Opening restores the reward sprites from the flags and clears the flash.
            jiangli1.enabled = isJ1;
            jiangli2.enabled = isJ2;
            ico_flash.enabled = false;
        }
        isHide = Hide;
    }
    public void onButtonClick(GameObject go)
    {
        // Clicks are ignored entirely while a CRSceneRace instance exists.
        if (CRSceneRace.instance != null)
        {
            return;
        }
        OnBtnClick(go);
        if (go.name == "btn_open")
        {
            setHide(false);
        }
        else if (go.name == "btn_close")
        {
            setHide(true);
        }
        else if (go.name == "task1")
        {
            Debuger.Log("======click task1 = "+ task1+":main="+CRTaskManager.mainTaskid);
            foreach (uint id in CRTaskManager.allTask.Keys)
            {
                Debuger.Log("now task keys: " + id);
            }
            // When the main task has State 2, clicking slot 1 submits task1 instead of navigating.
            if (CRTaskManager.allTask[CRTaskManager.mainTaskid].State == 2)
            {
                NetworkMgr.m_pSend.SEND_CG_REQ_SUBMITTASK(task1);
            }
            else
            {
                if (CRTaskManager.allTask.ContainsKey(task1))
                {

                    if (CRTaskManager.allTask[task1].State == 1)
                    {
                        // These two task ids only open UI_newCarMap without choosing a sub-map.
                        if (task1 == 100003 || task1 == 100005)
                        {
                            CRUIManager.instance.Show2DUI("UI_newCarMap", true);
                        }
                        else
                        {
                            uint dstmapid = (uint)CRConfigManager.cfg_allTask[task1].taskValue;
                            // taskValue is read as a map id, e.g. 101025 gives bigmapid 101 - 100
                            // = 1 and opens UI_SmallMap1, then pos = 25 / 10 = 2 is passed to
                            // UI_Guide4.
                            uint bigmapid = dstmapid / 1000 - 100;
                            CRRaceManager.bigmap_chooseIndex = bigmapid;
                            CRUIManager.instance.Show2DUI("UI_newCarMap", true);
                            CRUIManager.instance.Show2DUI("UI_SmallMap" + bigmapid, true);
                            uint pos = dstmapid % 1000 / 10;
                            UI_Guide4.instance.SetMapPos((int)pos);
                        }
                        // The panel slides away after navigating so it does not cover the map.
                        setHide(true);
                    }
                }
            }
        }
        else if (go.name == "task2")
        {
            // Slot 2 only submits, and only when its task has State 2; other states do nothing.
            if (CRTaskManager.allTask[task2].State == 2)
            {
                NetworkMgr.m_pSend.SEND_CG_REQ_SUBMITTASK(task2);
            }
        }
    }
}
