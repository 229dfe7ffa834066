/*
 * Drives the car customization screen, which has a vertical list of four categories (C1–C4: color,
 * decal, wheel, spoiler) and a horizontal grid of options cloned from a hidden template. When the
 * category list settles, DressClick records the category, and ChooseDressType clears the grid,
 * moves the garage camera and, 0.1 s later, invokes a loader that refills it. When the option grid
 * settles, TemClick records the 1-based option index, and CheckSet previews that option on the
 * shown car and sets the button to in use, use, or buy with a price. OnButtonClick checks funds
 * for purchases, sends the remake request and rebuilds the grid with isUpdate set, so the current
 * selection is kept.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class UI_carDress : CRBaseUI
{
    /// <summary>
    /// Set to the panel in OnStart so other screens can reach it.
    /// </summary>
    public static UI_carDress instance;

    /// <summary>
    /// Vertical category scroller; its onFinished runs DressClick once a child named C1–C4 is
    /// centered.
    /// </summary>
    private UICenterOnChild dressCenterOnChild;
    /// <summary>
    /// Horizontal option scroller on the bottom grid; its onFinished runs TemClick.
    /// </summary>
    private UICenterOnChild temCenterOnChild;

    /// <summary>
    /// The category entries C1–C4 at indexes 0–3; Show centers on objDress[0] so the screen opens
    /// on the color category.
    /// </summary>
    GameObject[] objDress = new GameObject[4];

    /// <summary>
    /// First clone made by the latest loader; UpStartPos centers the option scroller on it.
    /// </summary>
    private GameObject temStarObj;

    // 模板克隆
    GameObject template;

    /// <summary>
    /// Parent of the option clones; ClearAllModel empties it and each loader refills and
    /// repositions it.
    /// </summary>
    private UIGrid uiGrid;

    private UIButton btnDress;

    /// <summary>
    /// Price block on the dress button, holding a gold icon and label and a silver icon and label;
    /// only the pair matching the item's currency is enabled.
    /// </summary>
    private GameObject objPrice;
    private UISprite icoGold;
    private UISprite icoSilver;
    private UILabel labGold;
    private UILabel labSilver;
    /// <summary>
    /// Each Set* method leaves exactly one of objPrice, objUse and objUseing active: price when not
    /// owned, use when owned but not equipped, using when equipped.
    /// </summary>
    private GameObject objUse;
    private GameObject objUseing;
    private UILabel labTypeName;
    /// <summary>
    /// Clip panel of the category scroller; Update reads its clipOffset.y to pick the category
    /// title.
    /// </summary>
    private UIPanel pnlMove;
    /// <summary>
    /// Shows the previewed item's bonus as a percentage; colors always show 0.
    /// </summary>
    private UILabel labIncome;

    /// <summary>
    /// 1-based position of the selected option, matching the clone names tem1, tem2, …; UpStartPos
    /// sets it to 0 so that settling on tem1 next still counts as a change.
    /// </summary>
    int temIndex = 1;
    /// <summary>
    /// Selected category 1–4 (color, decal, wheel, spoiler); it is 0 until the first DressClick, so
    /// the first centering on C1 counts as a change.
    /// </summary>
    int nowDressType;

    //发送服务器
    int sendMsgType = 1;//1重置，2使用，3购买

    /// <summary>
    /// Fixed palette of ten hex color strings offered for every car.
    /// </summary>
    List<string> allColors=new List<string>();
    /// <summary>
    /// Colors for the current car: its default color from cfg_Cars first, then the ten palette
    /// entries, so there are 11 and tem1 maps to index 0.
    /// </summary>
    List<string> nowColors = new List<string>();
    /// <summary>
    /// Set after a request is sent, so the next grid rebuild previews the current selection again
    /// through CheckSet instead of recentering on the first item.
    /// </summary>
    bool isUpdate;
    /// <summary>
    /// Currency of the pending purchase: 1 is silver and any other value is gold, matching which
    /// price icon is shown.
    /// </summary>
    int lastMoneyType;
    /// <summary>
    /// Price of the pending purchase, compared with the player's balance in OnButtonClick.
    /// </summary>
    int lastMoney;

    /// <summary>
    /// Looks up every child widget by path, hooks both scrollers' onFinished events and fills the
    /// palette; each path must exist in the hierarchy, or Find returns null and the chained call
    /// throws.
    /// </summary>
    public override void OnStart()
    {
        instance = this;
        
        dressCenterOnChild = transform.Find("Scroll_Left/moveObj/UIGrid").GetComponent<UICenterOnChild>();
        dressCenterOnChild.onFinished += DressClick;

        for (int i = 0; i < 4; i++)
        {
            objDress[i] = dressCenterOnChild.transform.Find("C" + (i + 1)).gameObject;
        }
      
        template = transform.Find("Scroll_Bottom/template").gameObject;
        // Parks the template far off-screen; it only serves as the source for NGUITools.AddChild
        // clones.
        template.transform.localPosition = new Vector3(10000, 0, 0);

        uiGrid = transform.Find("Scroll_Bottom/moveObj/UIGrid").GetComponent<UIGrid>();
        temCenterOnChild = uiGrid.transform.GetComponent<UICenterOnChild>();
        temCenterOnChild.onFinished += TemClick;

        btnDress = transform.Find("panelRight/btnDress").GetComponent<UIButton>();
        objPrice = btnDress.transform.Find("priceobj").gameObject;
        icoGold = objPrice.transform.Find("jinbi").GetComponent<UISprite>();
        labGold = objPrice.transform.Find("MoneyJinbi").GetComponent<UILabel>();
        icoSilver = objPrice.transform.Find("yinbi").GetComponent<UISprite>();
        labSilver = objPrice.transform.Find("MoneyYinbi").GetComponent<UILabel>();
        objUse = btnDress.transform.Find("Useobj").gameObject;
        objUseing = btnDress.transform.Find("Usingobj").gameObject;
        labIncome = transform.Find("panelRight/IncomeNum").GetComponent<UILabel>();

        labTypeName = transform.Find("Scroll_Left/ItemName").GetComponent<UILabel>();
        pnlMove = transform.Find("Scroll_Left/moveObj").GetComponent<UIPanel>();

        // The order of this palette sets the order of tem2 through tem11 in the color grid.
        allColors.Add("b20404");
        allColors.Add("e56300");
        allColors.Add("f9c200");
        allColors.Add("054f06");
        allColors.Add("20d0ff");
        allColors.Add("003cd4");
        allColors.Add("5c2698");
        allColors.Add("323333");
        allColors.Add("dce6f7");
        allColors.Add("492c23");
    }

    //一级
    private void DressClick()
    {
        // Ignores settles on anything other than a category entry.
        if (dressCenterOnChild.centeredObject != null)
        {
            if (dressCenterOnChild.centeredObject.name.Contains("C"))
            {
                // Strips the C prefix, so C3 gives 3; re-centering on the category already
                // selected does nothing, so the grid is only rebuilt on a real change.
                int name = int.Parse(dressCenterOnChild.centeredObject.name.Replace("C", string.Empty));
                if (name != nowDressType)
                {
                    nowDressType = name;
                    // Each new category starts from its first option.
                    temIndex = 1;

                    CRCarManager.instance.ChangeShowCar();

                    ChooseDressType();
                }
            }
        }
    }

    //二级
    private void TemClick()
    {
        if (temCenterOnChild.centeredObject != null)
        {
            if (temCenterOnChild.centeredObject.name.Contains("tem"))
            {
                // Strips the tem prefix, so tem4 gives 4; settling again on the option already
                // selected does not preview it again.
                int name = int.Parse(temCenterOnChild.centeredObject.name.Replace("tem", string.Empty));
                if (name != temIndex)
                {
                    temIndex = name;

                    CheckSet();
                }
            }
        }
    }

    /// <summary>
    /// Previews the option at temIndex for the current category and updates the title and button;
    /// it relies on the grid having been built for that same category.
    /// </summary>
    public void CheckSet()
    {
        //外观
        if (nowDressType == 1)
        {
            labTypeName.text = CRConfigManager.mWords[22];//外观
            SetCarColor();
        }
        //贴图
        else if (nowDressType == 2)
        {
            labTypeName.text = CRConfigManager.mWords[23];//贴图
            SetCarPic();
        }
        //底盘
        else if (nowDressType == 3)
        {
            labTypeName.text = CRConfigManager.mWords[21];//底盘
            SetCarWheel();
        }
        //尾翼
        else if (nowDressType == 4)
        {
            labTypeName.text = CRConfigManager.mWords[18];//改装。尾翼属于改装
            SetCarTail();
        }
    }

    //颜色
    public void SetCarColor()
    {
        // temIndex is 1-based, so tem1 previews nowColors[0], the car's default color.
        string allname = nowColors[temIndex - 1];
        CRCarManager.showCar.setColor(allname);
        
        labIncome.text = "0";

        // The equipped color is compared as a hex string; a match shows the in-use state and
        // disables the button.
        if (CRCarManager.ownCars[(uint)CRCarManager.showCar.carID].carData.Equipt.Color == allname)
        {
            objPrice.SetActive(false);
            objUse.SetActive(false);
            objUseing.SetActive(true);
            btnDress.normalSprite = "lj_skip3_zc";
            btnDress.enabled = false;
        }
        else
        {
            // An unequipped color is always offered as a purchase at a fixed 500 silver; unlike
            // parts, colors have no owned-but-unused state.
            objPrice.SetActive(true);
            objUse.SetActive(false);
            objUseing.SetActive(false);
            btnDress.normalSprite = "lj_skip1_zc";
            btnDress.enabled = true;

            icoGold.enabled = false;
            labGold.enabled = false;
            icoSilver.enabled = true;
            labSilver.enabled = true;
            labSilver.text = "500";

            sendMsgType = 3;
            lastMoneyType = 1;
            lastMoney = 500;
        }
    }

    //车轮
    public void SetCarWheel()
    {
        uint carID = CRCarManager.showCar.carID;

        // The wheel is previewed on the 3D car before the button state is worked out.
        CRCarManager.showCar.changeWheels(temIndex);

        // cfg_Wheels is keyed by the 1-based wheel id; a plus value of 5 shows as 5%.
        labIncome.text = string.Concat(CRConfigManager.cfg_Wheels[(uint)temIndex].plus, "%");

        bool isHave = CheckWheelIsHave((uint)temIndex);
        // Ownership comes from the WheelTypeList bitmask on currCarInfo, while the equipped wheel
        // is read from ownCars for the shown car's id.
        if (isHave)
        {
            //拥有车轮
            if ((long)CRCarManager.ownCars[carID].carData.Equipt.WheelType == temIndex)
            {
                objPrice.SetActive(false);
                objUse.SetActive(false);
                objUseing.SetActive(true);
                btnDress.normalSprite = "lj_skip3_zc";
                btnDress.enabled = false;
            }
            else {
                objPrice.SetActive(false);
                objUse.SetActive(true);
                objUseing.SetActive(false);
                btnDress.normalSprite = "lj_skip1_zc";
                btnDress.enabled = true;

                // Owned but not equipped, so the button sends a use request and shows no price.
                sendMsgType = 2;
            }
        }
        else {
            // Not owned: the price is shown in the currency given by mType (1 silver, otherwise
            // gold) and a buy request is armed.
            objPrice.SetActive(true);
            objUse.SetActive(false);
            objUseing.SetActive(false);
            btnDress.normalSprite = "lj_skip1_zc";
            btnDress.enabled = true;
            if (CRConfigManager.cfg_Wheels[(uint)temIndex].mType == 1)
            {
                icoGold.enabled = false;
                labGold.enabled = false;
                icoSilver.enabled = true;
                labSilver.enabled = true;
                labSilver.text = string.Concat(CRConfigManager.cfg_Wheels[(uint)temIndex].money);
            }
            else {
                icoGold.enabled = true;
                labGold.enabled = true;
                icoSilver.enabled = false;
                labSilver.enabled = false;
                labGold.text = string.Concat(CRConfigManager.cfg_Wheels[(uint)temIndex].money);
            }

            sendMsgType = 3;
            // Kept for OnButtonClick's balance check; for example, mType 2 with money 300 needs
            // 300 gold.
            lastMoneyType = CRConfigManager.cfg_Wheels[(uint)temIndex].mType;
            lastMoney = (int)CRConfigManager.cfg_Wheels[(uint)temIndex].money;
        }
    }

    //尾翼
    public void SetCarTail()
    {
        // Follows the same flow as SetCarWheel, but uses cfg_WeiYis, the SpoilerList bitmask and
        // the equipped SpoilerType.
        uint carID = CRCarManager.showCar.carID;
        Debuger.Log("##---------->temIndex=" + temIndex);
        CRCarManager.showCar.setSpoiler(temIndex);

        labIncome.text = string.Concat(CRConfigManager.cfg_WeiYis[(uint)temIndex].plus, "%");

        bool isHave = CheckTailIsHave((uint)temIndex);
        if (isHave)
        {
            //拥有尾翼
            if ((long)CRCarManager.ownCars[carID].carData.Equipt.SpoilerType == temIndex)
            {
                objPrice.SetActive(false);
                objUse.SetActive(false);
                objUseing.SetActive(true);
                btnDress.normalSprite = "lj_skip3_zc";
                btnDress.enabled = false;
            }
            else
            {
                objPrice.SetActive(false);
                objUse.SetActive(true);
                objUseing.SetActive(false);
                sendMsgType = 2;
                btnDress.normalSprite = "lj_skip1_zc";
                btnDress.enabled = true;
            }
        }
        else
        {
            objPrice.SetActive(true);
            objUse.SetActive(false);
            objUseing.SetActive(false);
            btnDress.normalSprite = "lj_skip1_zc";
            btnDress.enabled = true;
            if (CRConfigManager.cfg_WeiYis[(uint)temIndex].mType == 1)
            {
                icoGold.enabled = false;
                labGold.enabled = false;
                icoSilver.enabled = true;
                labSilver.enabled = true;
                labSilver.text = string.Concat(CRConfigManager.cfg_WeiYis[(uint)temIndex].money);
            }
            else {
                icoGold.enabled = true;
                labGold.enabled = true;
                icoSilver.enabled = false;
                labSilver.enabled = false;
                labGold.text = string.Concat(CRConfigManager.cfg_WeiYis[(uint)temIndex].money);
            }

            sendMsgType = 3;
            lastMoneyType = CRConfigManager.cfg_WeiYis[(uint)temIndex].mType;
            lastMoney = (int)CRConfigManager.cfg_WeiYis[(uint)temIndex].money;
        }
    }

    //贴图
    public void SetCarPic()
    {
        // Decals are configured per car: cfg_Decortions[carID] is this car's table keyed by
        // 1-based decal id, and its currency field is type rather than mType.
        uint carID = CRCarManager.showCar.carID;
        CRCarManager.showCar.setPaint((uint)temIndex);
        labIncome.text = string.Concat(CRConfigManager.cfg_Decortions[carID][(uint)temIndex].plus, "%");

        // Ownership comes from the PasterList bitmask on currCarInfo; the equipped decal is Paster
        // on ownCars for this car.
        bool isHave = CheckPasterIsHave((uint)temIndex);
        if (isHave)
        {
            //拥有贴图
            if ((long)CRCarManager.ownCars[carID].carData.Equipt.Paster == temIndex)
            {
                objPrice.SetActive(false);
                objUse.SetActive(false);
                objUseing.SetActive(true);
                btnDress.normalSprite = "lj_skip3_zc";
                btnDress.enabled = false;
            }
            else
            {
                objPrice.SetActive(false);
                objUse.SetActive(true);
                objUseing.SetActive(false);
                btnDress.normalSprite = "lj_skip1_zc";
                btnDress.enabled = true;

                sendMsgType = 2;
            }
        }
        else
        {
            objPrice.SetActive(true);
            objUse.SetActive(false);
            objUseing.SetActive(false);
            btnDress.normalSprite = "lj_skip1_zc";
            btnDress.enabled = true;
            if (CRConfigManager.cfg_Decortions[carID][(uint)temIndex].type == 1)
            {
                icoGold.enabled = false;
                labGold.enabled = false;
                icoSilver.enabled = true;
                labSilver.enabled = true;
                labSilver.text = string.Concat(CRConfigManager.cfg_Decortions[carID][(uint)temIndex].money);
            }
            else
            {
                icoGold.enabled = true;
                labGold.enabled = true;
                icoSilver.enabled = false;
                labSilver.enabled = false;
                labGold.text = string.Concat(CRConfigManager.cfg_Decortions[carID][(uint)temIndex].money);
            }

            sendMsgType = 3;
            lastMoneyType = CRConfigManager.cfg_Decortions[carID][(uint)temIndex].type;
            lastMoney = (int)CRConfigManager.cfg_Decortions[carID][(uint)temIndex].money;
        }
    }

    /// <summary>
    /// While visible, hooks mainReturn and centers the category scroller on C1, which runs
    /// DressClick when the move finishes; hiding unhooks it.
    /// </summary>
    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            UI_carMain.instance.ChangeTitle(8);
            Messenger.AddListener("mainReturn", OnReturn1);

            dressCenterOnChild.CenterOn(objDress[0].transform);
        }
        else
        {
            // Removes the listener only when the event table has the key, so hiding without a
            // registered listener never reaches RemoveListener.
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn1);
            }
        }
    }

    /// <summary>
    /// Clears the option grid, aims the garage camera at the part being edited, then builds the new
    /// grid through Invoke; the string names must match the loader methods exactly.
    /// </summary>
    public void ChooseDressType()
    {
        ClearAllModel();

        //外观
        if (nowDressType == 1)
        {
            CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Default);
            // By the time the Invoke fires, the clones destroyed in ClearAllModel are gone
            // (Destroy is deferred to the end of the frame), so Reposition lays out only the new
            // ones.
            Invoke("_SetCarColor", 0.1f);
        }
        //贴图
        else if (nowDressType == 2)
        {
            CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Default);

            Invoke("_SetCarDecoration", 0.1f);
        }
        //底盘
        else if (nowDressType == 3)
        {
            CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Wheel);

            Invoke("_SetCarWheel", 0.1f);
        }
        //尾翼
        else if (nowDressType == 4)
        {
            CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Spoiler);

            Invoke("_SetCarTail", 0.1f);
        }
    }

    /// <summary>
    /// 加载改装车身颜色
    /// </summary>
    public void _SetCarColor()
    {
        // Rebuilt on each load so the first entry follows the shown car's default color.
        nowColors.Clear();
        nowColors.Add(CRConfigManager.cfg_Cars[CRCarManager.showCar.carID].car_color);
        for (int i = 0; i < allColors.Count; i++)
        {
            nowColors.Add(allColors[i]);
        }
        
        // Sets the template's sprite before cloning so every clone uses the plain color sprite,
        // which is then tinted per entry.
        CRUIManager.instance.setSpriteIco(template.transform.Find("Sprite").GetComponent<UISprite>(), "Atlas_Part", "color");

        // One clone per color, named in list order, so TemClick's index maps straight back into
        // nowColors.
        for (int i = 0; i < nowColors.Count; i++)
        {
            GameObject go = NGUITools.AddChild(uiGrid.gameObject, template);
            if (i == 0)
            {
                temStarObj = go;
            }
            go.collider.enabled = true;
            go.layer = template.layer;
            go.name = "tem" + (i + 1);
            string colorID = nowColors[i];
            // For colors the own marker means currently equipped; in the part grids it means
            // owned.
            if (CRCarManager.ownCars[(uint)CRCarManager.showCar.carID].carData.Equipt.Color == colorID)
            {
                go.transform.Find("own").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("own").gameObject.SetActive(false);
            }
            go.transform.Find("Sprite").GetComponent<UISprite>().color = Util.StrToColor(nowColors[i]);
            go.transform.Find("Sprite").GetComponent<UISprite>().SetDimensions(102, 72);
        }

        // After a purchase or use (isUpdate) the current temIndex is previewed again; otherwise
        // the grid recenters on its first item.
        uiGrid.Reposition();
        if (isUpdate)
        {
            CheckSet();

            isUpdate = false;
        }
        else
        {
            UpStartPos();
        }
    }

    /// <summary>
    /// 加载改车车轮
    /// </summary>
    public void _SetCarWheel()
    {
        // cfg_Wheels is read by id i+1 for each i below Count, so its keys must run from 1 to
        // Count; clone tem(i+1) shows wheel i+1.
        for (int i = 0; i < CRConfigManager.cfg_Wheels.Count; i++)
        {
            GameObject go = NGUITools.AddChild(uiGrid.gameObject, template);
            if (i == 0)
            {
                temStarObj = go;
            }
            go.collider.enabled = true;
            go.layer = template.layer;
            go.name = "tem" + (i + 1);

            uint id = (uint)(i + 1);
            if (CheckWheelIsHave(id))
            {
                go.transform.Find("own").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("own").gameObject.SetActive(false);
            }
            string ico = CRConfigManager.cfg_Wheels[id].icon.Trim();
            CRUIManager.instance.setSpriteIco(go.transform.Find("Sprite").GetComponent<UISprite>(), "Atlas_Part", ico);
            // Wheel icons are square at 72×72; the other grids use 102×72.
            go.transform.Find("Sprite").GetComponent<UISprite>().SetDimensions(72, 72);
        }

        uiGrid.Reposition();
        if (isUpdate)
        {
            CheckSet();

            isUpdate = false;
        }
        else
        {
            UpStartPos();
        }
    }

    public void _SetCarTail()
    {
        // Same as _SetCarWheel, but for spoilers; cfg_WeiYis keys must run from 1 to Count.
        for (int i = 0; i < CRConfigManager.cfg_WeiYis.Count; i++)
        {
            GameObject go = NGUITools.AddChild(uiGrid.gameObject, template);
            if (i == 0)
            {
                temStarObj = go;
            }
            go.collider.enabled = true;
            go.layer = template.layer;
            go.name = "tem" + (i + 1);

            uint id = (uint)(i + 1);
            if (CheckTailIsHave(id))
            {
                go.transform.Find("own").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("own").gameObject.SetActive(false);
            }

            string ico = CRConfigManager.cfg_WeiYis[id].icon.Trim();
            CRUIManager.instance.setSpriteIco(go.transform.Find("Sprite").GetComponent<UISprite>(), "Atlas_Part", ico);
            go.transform.Find("Sprite").GetComponent<UISprite>().SetDimensions(102, 72);
        }

        uiGrid.Reposition();
        if (isUpdate)
        {
            CheckSet();

            isUpdate = false;
        }
        else
        {
            UpStartPos();
        }
    }

    /// <summary>
    /// 加载改装贴图
    /// </summary>
    public void _SetCarDecoration()
    {
        // Decals come from the shown car's own table, so the grid length varies by car.
        uint carID = CRCarManager.showCar.carID;
        
        for (int i = 0; i < CRConfigManager.cfg_Decortions[carID].Count; i++)
        {
            GameObject go = NGUITools.AddChild(uiGrid.gameObject, template);
            if (i == 0)
            {
                temStarObj = go;
            }
            go.collider.enabled = true;
            go.layer = template.layer;
            go.name = "tem" + (i + 1);

            uint allID = (uint)(i + 1);
            if (CheckPasterIsHave(allID))
            {
                go.transform.Find("own").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("own").gameObject.SetActive(false);
            }
            string ico = CRConfigManager.cfg_Decortions[carID][allID].ico.Trim();
            // Decal icons come from Atlas_Decoration, while part and color icons use Atlas_Part.
            CRUIManager.instance.setSpriteIco(go.transform.Find("Sprite").GetComponent<UISprite>(), "Atlas_Decoration", ico);
            go.transform.Find("Sprite").GetComponent<UISprite>().SetDimensions(102, 72);
        }

        uiGrid.Reposition();
        if (isUpdate)
        {
            CheckSet();

            isUpdate = false;
        }
        else
        {
            UpStartPos();
        }
    }

    /// <summary>
    /// temIndex is reset to 0 so that when centering on tem1 finishes, TemClick sees a change and
    /// runs CheckSet for option 1.
    /// </summary>
    public void UpStartPos()
    {
        temIndex = 0;
        temCenterOnChild.CenterOn(temStarObj.transform);
    }

    /// <summary>
    /// GetComponentInChildren&lt;Transform&gt; returns the grid's own transform, and enumerating a
    /// Transform visits its direct children, so every option clone is destroyed.
    /// </summary>
    public void ClearAllModel()
    {
        Transform _allChilds = uiGrid.gameObject.GetComponentInChildren<Transform>();
        foreach (Transform obj in _allChilds)
        {
            Destroy(obj.gameObject);
        }
    }

    /// <summary>
    /// Handles the shared mainReturn event: unhooks itself, calls ChangeShowCar, hands return
    /// handling back to UI_carMake, closes its sub view and hides this panel.
    /// </summary>
    private void OnReturn1()
    {
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn1);
        }
        CRCarManager.instance.ChangeShowCar();

        UI_carMake.instance.AddOnReturn();

        UI_carMake.instance.CloseSub();
        Show(false);
    }

    /// <summary>
    /// While shown, rewrites the category title every frame from the scroll offset, so it overrides
    /// the title CheckSet sets.
    /// </summary>
    void Update()
    {
        if (isShow())
        {
            float posY = pnlMove.clipOffset.y;

            labTypeName.text = returnIndex(posY);
        }
    }

    /// <summary>
    /// Maps the clip offset to a title in 80-unit bands: above -50 gives mWords[22], down to above
    /// -130 gives 21, down to above -210 gives 18, and -210 or below gives 23; for example, posY
    /// -100 yields mWords[21].
    /// </summary>
    public string returnIndex(float posY)
    {
        string sName = string.Empty;

        if (posY > -50)
        {
            sName = CRConfigManager.mWords[22];
        }
        else if (posY <= -50 && posY > -130)
        {
            sName = CRConfigManager.mWords[21];
        }
        else if (posY <= -130 && posY > -210)
        {
            sName = CRConfigManager.mWords[18];
        }
        else if (posY <= -210)
        {
            sName = CRConfigManager.mWords[23];
        }

        return sName;
    }

    /// <summary>
    /// Handles the dress button: a buy (sendMsgType 3) goes ahead only if the balance covers
    /// lastMoney, otherwise notice 40 (silver) or 41 (gold) is shown and nothing is sent; use
    /// requests skip the check.
    /// </summary>
    public void OnButtonClick(GameObject go)
    {
        string uiName = go.name;
        if (uiName == "btnDress")
        {
            if (sendMsgType == 3)
            {
                //检查价格
                bool canBuy = false;
                if (lastMoneyType == 1)
                {
                    if (CRPlayerManager.mPlayerData.Silver >= lastMoney)
                    {
                        //可以购买
                        canBuy = true;
                    }
                }
                else {
                    //判断帐号金钱是否够
                    if (CRPlayerManager.mPlayerData.Gold >= lastMoney)
                    {
                        //可以购买
                        canBuy = true;
                    }
                }

                if (!canBuy)
                {
                    if (lastMoneyType == 1)
                    {
                        UI_Notice.instance.ShowMsg(40);
                    }
                    else
                    {
                        UI_Notice.instance.ShowMsg(41);
                    }

                    return;
                }
            }

            // Color requests send the selected hex string; part requests send the option index as
            // text, for example "3".
            uint carID = CRCarManager.showCar.carID;
            string send_Value = string.Empty;
            if (nowDressType == 1)
            {
                //颜色
                send_Value = nowColors[temIndex - 1];
            }
            else {
                send_Value = temIndex.ToString();
            }

            Debuger.Log("@@============>sendMsgType="+ sendMsgType + ",nowDressType=" + nowDressType + ",send_Value=" + send_Value);
            // The remake type is the category plus 5, so color, decal, wheel and spoiler send 6,
            // 7, 8 and 9.
            NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REMAKE(carID, (uint)sendMsgType, (uint)(nowDressType + 5), send_Value);

            // The grid is rebuilt right away; isUpdate makes the loader preview the current option
            // again instead of jumping to the first.
            isUpdate = true;

            ChooseDressType();
        }
    }

    /// <summary>
    /// 检查车轮是否拥有
    /// </summary>
    /// <param name="idd"></param>
    /// <returns></returns>
    public bool CheckWheelIsHave(uint idd)
    {
        // The cast binds before the subtraction, so wheel idd is owned when bit idd-1 of
        // WheelTypeList is set; for example, a list of 5 (binary 101) owns wheels 1 and 3.
        bool isHaves = false;
        uint types = CRCarManager.currCarInfo.carData.Carsdb.WheelTypeList;
        //车轮类型，按位保存8个
        if ((types & (1 << (int)idd - 1)) > 0)
        {
            isHaves = true;
        }
        else
        {
            isHaves = false;
        }

        return isHaves;
    }

    /// <summary>
    /// 检查尾翼是否拥有
    /// </summary>
    /// <param name="idd"></param>
    /// <returns></returns>
    public bool CheckTailIsHave(uint idd)
    {
        // Same bit test on SpoilerList: spoiler idd is owned when bit idd-1 is set.
        bool isHaves = false;
        uint types = CRCarManager.currCarInfo.carData.Carsdb.SpoilerList;
        //尾翼类型，按位保存8个
        if ((types & (1 << (int)idd - 1)) > 0)
        {
            isHaves = true;
        }
        else
        {
            isHaves = false;
        }

        return isHaves;
    }

    /// <summary>
    /// 检查贴图是否拥有
    /// </summary>
    /// <param name="idd"></param>
    /// <returns></returns>
    public bool CheckPasterIsHave(uint idd)
    {
        // Same bit test on PasterList; decal ids are per car, but the bitmask is read from
        // currCarInfo.
        bool isHaves = false;
        uint types = CRCarManager.currCarInfo.carData.Carsdb.PasterList;
        //贴画类型，按位保存8个
        if ((types & (1 << (int)idd - 1)) > 0)
        {
            isHaves = true;
        }
        else
        {
            isHaves = false;
        }

        return isHaves;
    }

}
