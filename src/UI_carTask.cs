/*
 * Builds and fills the scrolling task list from CRTaskManager.allTask and the task config.
 * SetCount orders the task IDs into ShowTasks. InitCreatModel clones the hidden template once per
 * ID into the grid and caches each row's widgets in allBase in the same order. SetValue then
 * writes the type, progress, description, completion state and up to four rewards into each row by
 * index. Because rows and ShowTasks share indices, these steps run in that order whenever the list
 * is rebuilt, and Show and the TaskChange message both start them through SetCount.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class UI_carTask : CRBaseUI
{
    public static UI_carTask instance;
    /// <summary>
    /// Widget handles for one task row, found by child name in InitCreatModel. Because this is a
    /// struct, allBase[i] returns a copy, so code changes the referenced widgets and cannot assign
    /// the struct's fields through the list.
    /// </summary>
    public struct oneTask    //每一个任务由标题分类、任务名、任务说明、完成标记、按钮图片、奖励、转入按钮组成
    {
        public UILabel labType;         //类型
        public UILabel labName;         //任务名称
        public UILabel labInfo;         //任务说明
        public UISprite icoStage;       //已完成状态标记，true可见
        public UISprite icoBtn1;
        public UISprite icoBtn2;
        //------------奖励内容------------
        public itemBase[] itemGifts;
        public UIButton btnStage;       //转入按钮
    }

    /// <summary>
    /// One reward slot; each row has four, found under the names prize01 to prize04.
    /// </summary>
    public struct itemBase   //每个奖励由图片和数字文本组成
    {
        public GameObject objItem;      //1个奖励
        public UISprite icoItem;        //图标
        public UILabel labNum;          //数字
    }
    private UIGrid uiGrid;              //拖拽栏
    private GameObject template;        //预设体
    private UISlider sldPre;            //整体任务进度

    //----------------------------------
    private List<oneTask> allBase = new List<oneTask>();         //列表存储oneTask
    /// <summary>
    /// Task IDs in display order; the grid row at index i and allBase[i] both belong to
    /// ShowTasks[i].
    /// </summary>
    private List<uint> ShowTasks = new List<uint>();        //存储可见的任务列表
    private bool isUpdate = true;

    public override void OnStart()
    {
        instance = this;
        uiGrid = transform.Find("ScrollView/UIGrid").GetComponent<UIGrid>();
        template = transform.Find("template").gameObject;       //场景中隐藏的预设体 
        template.transform.localPosition = new Vector3(0, 10000, 0);    //把预设体隐藏到非常远的位置
        sldPre = transform.Find("sldPre").GetComponent<UISlider>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            UI_carMain.instance.ChangeTitle(217);     //修改标题上的文字

            SetCount();         //设置任务列表
            Messenger.AddListener("mainReturn", OnReturn);   //添加监听（任务界面的返回按钮）
            Messenger.AddListener("TaskChange", TaskChange);  //接着上一条，添加监听（任务有变化时刷新任务列表）
        }
        else
        {
            // Each listener is removed only when its key is present in the event table, so hiding
            // an already hidden list does not throw.
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
            if (Messenger.eventTable.ContainsKey("TaskChange"))
            {
                Messenger.RemoveListener("TaskChange", TaskChange);
            }
        }
    }

    private void TaskChange()
    {
        SetCount();         //设置任务列表
    }

    private void OnReturn()     //任务界面的返回按钮回调方法（关掉任务界面、打开车管界面）
    {
        // The rows are destroyed before hiding, so the next Show builds the list again from
        // scratch.
        ClearAllModel();
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain");
    }
    public void SetCount()
    {
        if (uiGrid.transform.childCount > 0)        //如果拖拽栏（父物体）有子物体时
        {
            ClearAllModel();        //先销毁当前任务列表的全部物体
        }
        ShowTasks.Clear();          //清空
        foreach (uint tID in CRTaskManager.allTask.Keys) //此循环只在判断类型
        {
            // Type 1 tasks go to the front and all others to the back. If the keys enumerate as A
            // (type 2), B (type 1), C (type 1), D (type 3), the list becomes C, B, A, D, so type 1
            // tasks come out in reverse enumeration order.
            if ((uint)(int)CRConfigManager.cfg_allTask[tID].taskType == 1)
            {
                ShowTasks.Insert(0, tID);       //将任务ID插入到任务列表里
            }
            else
            {
                ShowTasks.Add(tID);             //将任务ID添加到任务列表的末尾
            }
        }
        InitCreatModel();       //创建模型
    }


    
    public void ClearAllModel()     //销毁拖拽栏中的所有物体
    {
        // GetComponentInChildren<Transform>() returns the grid's own Transform, because Unity
        // checks the object itself first, and enumerating a Transform yields its direct children,
        // so every row is destroyed. Destroy only takes effect after the current update loop, so
        // in SetCount the old rows still exist while the new ones are added.
        foreach (Transform t in uiGrid.gameObject.GetComponentInChildren<Transform>())
        {
            Destroy(t.gameObject);      //Destroy()销毁运行中场景中的任何物体
        }
    }

    public void InitCreatModel()        //创建模型
    {
        allBase.Clear();        //列表要清空
        for (int i = 0; i < ShowTasks.Count; i++)
        {
            //NGUI插件中的岁数NGUITools.AddChild（NGUI添加预设体）
            GameObject tempP = NGUITools.AddChild(uiGrid.gameObject, template); //将拖拽栏添加上任务预设体
            tempP.layer = template.layer;       //基本信息设置
            // The row name carries the task ID, which OnButtonClick reads back from the button's
            // parent; for example, task100003 gives 100003.
            tempP.name = "task" + ShowTasks[i];     //名称为task加任务ID
            //位置=0，间距=120
            float pos = -120 * i;
            tempP.transform.localPosition = new Vector3(0, pos, 0); //调整预设体位置
            //以下是预设体的参数
            oneTask tempBase;
            tempBase = new oneTask();
            tempBase.labType = tempP.transform.Find("labType").GetComponent<UILabel>();
            tempBase.labName = tempP.transform.Find("labName").GetComponent<UILabel>();
            tempBase.labInfo = tempP.transform.Find("labInfo").GetComponent<UILabel>();
            tempBase.icoStage = tempP.transform.Find("icoDone").GetComponent<UISprite>();
            tempBase.btnStage = tempP.transform.Find("btnstage").GetComponent<UIButton>();
            tempBase.icoBtn1 = tempP.transform.Find("btnstage/Goto").GetComponent<UISprite>();
            tempBase.icoBtn2 = tempP.transform.Find("btnstage/GetPrize").GetComponent<UISprite>();
            //------------奖励内容------------
            tempBase.itemGifts = new itemBase[4];
            for (int j = 0; j < 4; j++)
            {
                //以下是部分预设体的参数
                itemBase oneItem;
                oneItem = new itemBase();
                // All reward slots start hidden, and SetValue shows only the ones it fills.
                oneItem.objItem = tempP.transform.Find("prize0" + (j + 1)).gameObject;
                oneItem.icoItem = oneItem.objItem.transform.Find("prizeIco").GetComponent<UISprite>();
                oneItem.labNum = oneItem.objItem.transform.Find("prizeNum").GetComponent<UILabel>();
                oneItem.objItem.SetActive(false);
                tempBase.itemGifts[j] = oneItem;
            }
            allBase.Add(tempBase);
        }
        sldPre.enabled = true;       //刷新进度条，进度条是可显示的
        sldPre.value = 0;            //刷新进度条，进度条数值归0
        SetValue(); //用文本填充预设体里内容
    }

    public void SetValue()      //将任务内容显示在预设体上
    {
        for (int i = 0; i < ShowTasks.Count; i++)       //根据可显示任务数循环
        {
            uint iID = ShowTasks[i];                    //储存任务ID
            int itype = (int)CRConfigManager.cfg_allTask[iID].taskType;
            string typestr = string.Empty;
            // Types 1, 2 and 3 each take a label from the word table; any other type leaves the
            // label empty.
            if (itype == 1)
            {
                typestr = CRConfigManager.mWords[195];
            }
            else if(itype==2)
            {
                typestr = CRConfigManager.mWords[196];
            }
            else if (itype == 3)
            {
                typestr = CRConfigManager.mWords[210];
            }
            allBase[i].labType.text = typestr;              //任务类型
            // Shows the current count Evnum over the configured target taskCondition, wrapped in
            // an NGUI color tag pair.
            string nowstage = "  [33ff00](" + CRTaskManager.allTask[iID].Evnum
                 + "/" + CRConfigManager.cfg_allTask[iID].taskCondition + ")[-]";
            allBase[i].labName.text = CRConfigManager.cfg_allTask[iID].taskName + nowstage;    //任务名称，例如新手战斗1（0/1）
            allBase[i].labInfo.text = CRConfigManager.cfg_allTask[iID].taskContent;         //任务说明，例如在比赛中和AI车对弈获得胜利

            if (CRTaskManager.allTask[iID].State == 2) //任务已完成（领取奖励）
            {
                allBase[i].btnStage.gameObject.SetActive(true); //转入按钮（取消隐藏）
                allBase[i].icoStage.gameObject.SetActive(true); //已完成任务标记（取消隐藏）
                allBase[i].icoBtn1.gameObject.SetActive(false); //图片1（隐藏）
                allBase[i].icoBtn2.gameObject.SetActive(true); //图片2（取消隐藏）
            }
            else
            {
                allBase[i].icoStage.gameObject.SetActive(false); //任务未完成时，隐藏已完成任务标记
                if((uint)(int)CRConfigManager.cfg_allTask[iID].taskEventtpye==1)    //如果任务事件类型为1，那么有按钮，否则隐藏按钮
                {
                    allBase[i].btnStage.gameObject.SetActive(true);
                    allBase[i].icoBtn1.gameObject.SetActive(true);
                    allBase[i].icoBtn2.gameObject.SetActive(false);
                }
                else
                {
                    allBase[i].btnStage.gameObject.SetActive(false);
                }

            }

            //隐藏物体里的4个图
            for (int j = 0; j < 4; j++)  
            {
                // All four slots are hidden first, so a slot shown by an earlier fill does not
                // stay visible.
                allBase[i].itemGifts[j].objItem.SetActive(false);
            }
            //记录任务完成後的有无奖励，每一种奖励都有指定的存储方式

            int itemNo = 0;
            // Rewards fill the slots in a fixed order (gold, silver, experience, item), and any
            // reward that is zero is skipped, with itemNo as the next free slot. Example: gold 0,
            // silver 200, experience 50 and no item put silver in slot 0 and experience in slot 1,
            // leaving slots 2 and 3 hidden. There are four kinds of reward and four slots, so
            // itemNo stays within range.
            int taskgold = (int)CRConfigManager.cfg_allTask[iID].taskGold;
            if (taskgold > 0)
            {
                allBase[i].itemGifts[itemNo].objItem.SetActive(true); //图标里调用金币图片
                string tmpico = "gold_zc";
                CRUIManager.instance.setSpriteIco(allBase[i].itemGifts[itemNo].icoItem, "Atlas_Items", tmpico);
                allBase[i].itemGifts[itemNo].labNum.text = taskgold + string.Empty;
                itemNo++;
            }
            int tasksliver = (int)CRConfigManager.cfg_allTask[iID].taskSilver;
            if (tasksliver > 0)
            {
                allBase[i].itemGifts[itemNo].objItem.SetActive(true);//图标里调用银币图片
                string tmpico = "silver_zc";
                CRUIManager.instance.setSpriteIco(allBase[i].itemGifts[itemNo].icoItem, "Atlas_Items", tmpico); 
                allBase[i].itemGifts[itemNo].labNum.text = tasksliver + string.Empty;
                itemNo++;
            }
            int taskexp = (int)CRConfigManager.cfg_allTask[iID].taskExp;
            if (taskexp > 0)
            {
                allBase[i].itemGifts[itemNo].objItem.SetActive(true);//图标里调用经验图片
                string tmpico = "Exp_02_zc";
                CRUIManager.instance.setSpriteIco(allBase[i].itemGifts[itemNo].icoItem, "Atlas_Items", tmpico);
                allBase[i].itemGifts[itemNo].labNum.text = taskexp + string.Empty;
                itemNo++;
            }
            uint taskitem = (uint)CRConfigManager.cfg_allTask[iID].taskItemID;
            // A nonzero item ID must have an entry in cfg_item; its icon name is trimmed and given
            // the _zc suffix, like the fixed reward icons above.
            if (taskitem != 0)
            {
                allBase[i].itemGifts[itemNo].objItem.SetActive(true);   //图标里调用其他道具
                string tmpico = CRConfigManager.cfg_item[taskitem].ico.Trim() + "_zc"; ;
                CRUIManager.instance.setSpriteIco(allBase[i].itemGifts[itemNo].icoItem, "Atlas_Items", tmpico);
                allBase[i].itemGifts[itemNo].labNum.text = CRConfigManager.cfg_allTask[iID].taskItemNum + string.Empty;
                itemNo++;
            }


        }
        sldPre.enabled = true;       //刷新进度条，进度条是可显示的
        sldPre.value = 0;            //刷新进度条，进度条数值归0
    }

    public void OnButtonClick(GameObject go)
    {
        OnBtnClick(go);     //按钮音效
        string tagstr = go.name;
        //任务的转入按钮事件
        if (tagstr == "btnstage")            
        {
            // The clicked button's parent is the row, which InitCreatModel named task plus the
            // task ID.
            string tasks= go.transform.parent.name;
            uint tno = uint.Parse(tasks.Replace("task", string.Empty));     //把字符串task去掉，仅取数字为任务号
            // State 2 is the state that SetValue shows as completed, and only then is the task
            // submitted to the server.
            if (CRTaskManager.allTask[tno].State == 2)     //如果任务状态为2则提交这个任务
            {
                Debuger.Log("##------->tIndex=" + tno);
                NetworkMgr.m_pSend.SEND_CG_REQ_SUBMITTASK(tno);     //发送提交任务的信息
            }
            else                    //否则转跳到对应任务
            {
                // The task list hides before any map UI is opened.
                Show(false);
                if (tno == 100003 || tno == 100005)     //这两个任务只打开大地图
                {
                    CRUIManager.instance.Show2DUI("UI_newCarMap", true);
                }
                else                                    //其余任务的地图
                {
                    // taskValue packs a map number and a position: map = taskValue / 1000 - 100
                    // and position = (taskValue % 1000) / 10, computed in unsigned arithmetic.
                    // Example: 102345 gives map 2 and position 34, which opens UI_SmallMap2. A
                    // value below 100000 makes the map number wrap around.
                    uint taskdes = (uint)CRConfigManager.cfg_allTask[tno].taskValue;
                    uint mapno = taskdes / 1000 - 100;
                    CRRaceManager.bigmap_chooseIndex = mapno;       //地图索引
                    CRUIManager.instance.Show2DUI("UI_newCarMap", true);
                    CRUIManager.instance.Show2DUI("UI_SmallMap" + mapno, true);
                    uint posId = (taskdes % 1000) / 10;

                    UI_Guide4.instance.SetMapPos((int)posId);
                }
            }
        }
    }
}
