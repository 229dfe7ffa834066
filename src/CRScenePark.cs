/*
 * Runs the parking scene. SceneInit fixes the main camera pose, attaches a CRParkPoint to each
 * stall object Park1 to Park4, ensures a ModelViewer exists and starts the hall cubemap download.
 * Init is ready once the cubemap arrives, and the UI once three panels have loaded in order.
 * SceneInitFinish calls resetCars, which empties every stall and starts a loadCar coroutine for
 * each non-null entry in CRCarParkManager.m_CarParks. Clicks on the floor either select the parked
 * car or record the stall and open the parking panel, while removeTheCar and showTheCar keep
 * UI_carPort refreshed.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Msg;

using System.Collections;
using System;
using System.Collections.Generic;

public class CRScenePark : CRSceneBase
{
    public static CRScenePark instance;
    public Camera sceneCamera;

    public SceneState currState;
    /// <summary>
    /// Keyed by stall index 1 to 4, never 0; methods index it directly by slot, so a slot outside
    /// that range throws.
    /// </summary>
    private Dictionary<int, CRParkPoint> parkCars = new Dictionary<int, CRParkPoint>(4);
    private Cubemap cubeMap_Park;

    private CRCar selectCar;
    private ModelViewer mModelViewer;
    /// <summary>
    /// Stall index of the last empty stall clicked, set just before UI_carParking opens.
    /// </summary>
    public uint stallSlot;

    private bool isUILoadOk;

    void Awake()
    {
        if (instance != null)
        {
            Debug.LogError(this.GetType().ToString() + " more than one! at GameObject:" + this.gameObject);
        }
        instance = this;
        Debug.Log("CRSceneManager start");
    }

    /// <summary>
    /// Stopping coroutines keeps pending car and cubemap loads from running after the scene ends.
    /// </summary>
    protected override   void SceneDestroy()
    {
        instance = null;
        if (mModelViewer)
        {
            mModelViewer.DestoryTarget();
        }
        this.StopAllCoroutines();
    }

    protected override void SceneInit()
    {
        base.SceneInit();
        isUILoadOk = false;

        sceneCamera = Camera.main;
        sceneCamera.transform.position = new Vector3(3.46f, 8.45f, 5.81f);
        sceneCamera.transform.eulerAngles = new Vector3(48.55f, 181.47f, 0.077f);

        // Fixes the key set at 1 to 4; the loop then replaces each null entry with the stall's new
        // CRParkPoint.
        parkCars.Clear();
        parkCars[1] = null;
        parkCars[2] = null;
        parkCars[3] = null;
        parkCars[4] = null;
        for (int i = 1; i < 5; i++)
        {
            GameObject car_stall = GameObject.Find("Park"+i);
            if(!car_stall)
            {
                Debug.LogError("can not find the GameObject:Park" + i);
            }
            CRParkPoint pp = car_stall.AddComponent<CRParkPoint>();
            pp.parkIndex = i;
            pp.mCar = null;
            parkCars[i] = pp;
        }

        // Reuses the ModelViewer singleton, or else instantiates the prefab under the 2D UI root
        // at a fixed rotation.
        mModelViewer = ModelViewer.instance;
        if (!mModelViewer)
        {
            GameObject mv = UnityEngine.Object.Instantiate(Resources.Load("Prefab/ModelViewer")) as GameObject;
            mv.transform.parent = CRUIManager.root2DUI;
            mv.transform.localPosition = Vector3.zero;
            mv.transform.localEulerAngles = new Vector3(90, 180, 0);
            mModelViewer = mv.GetComponent<ModelViewer>();
        }

        // Starting in SS_Garage routes clicks to stall picking.
        currState = SceneState.SS_Garage;
        StartCoroutine(loadCubeMap());
    }

    protected override void SceneUIInit()
    {
        StartCoroutine(LoadSceneUI());
    }

    /// <summary>
    /// Panels load one after another, with UI_ParkTip loaded hidden; one extra frame passes before
    /// the flag is set.
    /// </summary>
    IEnumerator LoadSceneUI()
    {
        yield return StartCoroutine(LoadUI("UI_carFriends", true));
        yield return StartCoroutine(LoadUI("UI_carPort", true));
        yield return StartCoroutine(LoadUI("UI_ParkTip", false));
        yield return 0;
        isUILoadOk = true;
    }

    IEnumerator LoadUI(string name, bool isShow)
    {
        CRUIManager.instance.Show2DUI(name, isShow);
        while (!CRUIManager.isUIExist(name))
        {
            yield return 0;
        }
        yield return 0;
        yield return 0;
    }

    protected override float getSceneInitProgress()
    {
        return 100;
    }

    protected override float getSceneUIProgress()
    {
        return 0;
    }

    protected override bool isSceneInitOK()
    {
        if (cubeMap_Park)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected override bool isSceneUIInitOK()
    {
        return isUILoadOk;
    }

    /// <summary>
    /// resetCars relies on parkCars filled by SceneInit, and its loads use UI_carPort, which
    /// LoadSceneUI has already loaded.
    /// </summary>
    protected override void SceneInitFinish()
    {
        resetCars();
        UI_carLoading.instance.Show(false);
        CRVoiceManager.instance.PlayBGM("bg_garage");
    }

    protected override void PacketProc(int id, System.IO.Stream body)
    {
        // Only ID_CarParkTip is handled: the tip value is an offset from word entry 162, so a tip
        // of 2 shows entry 164.
        MsgId id_ = (MsgId)id;
        switch (id_)
        {
            case MsgId.ID_CarParkTip:
                Msg.CarParkTip m = new Msg.CarParkTip();
                Msg.CarParkTip.Deserialize(body, m);
                Debug.LogWarning("*****CarParkTip****" + m.Tip + "---");
                string str = CRConfigManager.mWords[162 + (int)m.Tip];
                UI_carMsgA.instance.ShowMsg(str);
                break;
        }
    }

    /// <summary>
    /// Returning to SS_Garage destroys the model viewer's target; SS_ShowNewCar only stores the
    /// state.
    /// </summary>
    public void changeState(SceneState s)
    {
        currState = s;
        switch (s)
        {
            case SceneState.SS_Garage:
                {
                    mModelViewer.DestoryTarget();
                }
                break;
            case SceneState.SS_ShowNewCar:
                break;
        }
    }

    void Update()
    {
        ExecuteInput();
    }

    void ExecuteInput()
    {
        switch (currState)
        {
            case SceneState.SS_Garage:
                {
                    ExecuteInputOnPark();
                }
                break;
            case SceneState.SS_ShowNewCar:
                {
                    ExecuteInputShowCar();
                }
                break;
        }
    }

    void ExecuteInputOnPark()
    {
        if (Input.GetMouseButtonDown(0) && !CRUIManager.isInUIPanel())
        {
            checkSelectCarPark();
        }
    }

    /// <summary>
    /// Rotation turns on only when a left press starts outside a panel, and ends when the button is
    /// released. The scroll axis is inverted for zoom, and a right click returns to SS_Garage.
    /// </summary>
    void ExecuteInputShowCar()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mModelViewer.controlCamera.isMoveButtonDown = !CRUIManager.isInUIPanel();
        }
        if (mModelViewer.controlCamera.isMoveButtonDown && !Input.GetMouseButton(0))
        {
            mModelViewer.controlCamera.isMoveButtonDown = false;
        }
        float dis = Input.GetAxis("Mouse ScrollWheel") * -1;
        if (Mathf.Abs(dis) > 0 && !CRUIManager.isInUIPanel())
        {
            mModelViewer.controlCamera.setWheel(dis);
        }
        if (Input.GetMouseButtonDown(1))
        {
            changeState(SceneState.SS_Garage);
        }
    }

    /// <summary>
    /// Raycasts up to 500 units against the Floor layer only, then reads the hit object's
    /// CRParkPoint directly.
    /// </summary>
    void checkSelectCarPark()
    {
        RaycastHit hit;
        hit = new RaycastHit();
        bool result = false;
        int layer = 1 << LayerMask.NameToLayer("Floor");
        Ray ray = sceneCamera.camera.ScreenPointToRay(Input.mousePosition);
        result = Physics.Raycast(ray, out hit, 500, layer);
        if (result)
        {
            CRParkPoint pp = hit.transform.GetComponent<CRParkPoint>();
            print("----checkSelectCarPark--" + pp.parkIndex);
            if (pp.mCar)
            {
                selectCar = pp.mCar;
            }
            else {
                stallSlot = (uint)pp.parkIndex;
                CRUIManager.instance.Show2DUI("UI_carParking");
            }
        }
    }

    /// <summary>
    /// A null entry only refreshes the panel. Otherwise loading runs in a coroutine, so this
    /// refresh happens before the car appears.
    /// </summary>
    public void showTheCar(Msg.CarPark cp) {
        if(cp!=null){
            StartCoroutine(loadCar(cp));
        }
        if (CRUIManager.isUIExist("UI_carPort") && UI_carPort.instance.isShow())
        {
            UI_carPort.instance.SetValue();
        }
    }

    /// <summary>
    /// Destroys the stall's car if there is one and clears the reference; slot must be 1 to 4.
    /// </summary>
    public void removeTheCar(int slot)
    {
        if (parkCars[slot].mCar)
        {
            UnityEngine.Object.Destroy(parkCars[slot].mCar.gameObject);
            parkCars[slot].mCar = null;
        }
        if (CRUIManager.isUIExist("UI_carPort") && UI_carPort.instance.isShow())
        {
            UI_carPort.instance.SetValue();
        }
    }

    /// <summary>
    /// Stopping every coroutine first cancels in-flight loadCar runs so none can place a stale car.
    /// Stalls 1 to 4 are then emptied and reloaded from m_CarParks using uint keys.
    /// </summary>
    public void resetCars()
    {
        this.StopAllCoroutines();
        for (uint i = 1; i < 5; ++i)
        {
            removeTheCar((int)i);
            showTheCar(CRCarParkManager.m_CarParks[i]);
        }
    }

    private void setCarsEnable(bool flag)
    {
        for (int i = 1; i < 5; ++i)
        {
            if (parkCars[i].mCar)
            {
                parkCars[i].mCar.gameObject.SetActive(flag);
            }
        }
    }

    /// <summary>
    /// Progress is shown per stall as 0 to 100, so 0.37 displays 37. The stall is cleared again
    /// just before placing, so a car placed there meanwhile is replaced.
    /// </summary>
    IEnumerator loadCar(Msg.CarPark cp)
    {
        uint carID = cp.Car.Carsdb.Modelid;
        int index = (int)cp.Slot;
        UI_carPort.instance.setLoadEnable(index, true);
        UI_carPort.instance.setLoadPro(index, 0);
        string name = CRConfigManager.cfg_Cars[carID].car_model;
        WWWElement element = CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_Car);
        while (!element.IsLoaded)
        {
            UI_carPort.instance.setLoadPro(index, (int)(element.DownLoadProgress * 100));
            yield return 0;
        }
        UI_carPort.instance.setLoadPro(index, 100);
        removeTheCar(index);
        GameObject car = (GameObject)element.GetAsset();
        CRCar showCar = car.AddComponent<CRCar>();
        showCar.setCarConfig(cp.Car);
        showCar.setPostion(parkCars[index].transform);
        showCar.setLightEnable(false);
        showCar.setProjectorEnable(false);
        if (cubeMap_Park)
        {
            showCar.setCubeMap(cubeMap_Park);
        }
        // This model id alone is shown at half scale.
        if (carID == 1000026)
        {
            showCar.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        parkCars[index].mCar = showCar;
        // The wait ends early if the car is destroyed meanwhile, for example by removeTheCar.
        while (showCar && !showCar.isWheelLoadOk) {
            yield return 0;
        }
        UI_carPort.instance.setLoadEnable(index, false);
        // The download element is released one second after the stall's loading indicator is
        // hidden.
        yield return new WaitForSeconds(1);
        CRDownLoadManager.RemoveWWWAsset(element);
    }

    /// <summary>
    /// Cars placed before the cubemap arrived get it here, and cars placed afterwards get it in
    /// loadCar.
    /// </summary>
    IEnumerator loadCubeMap()
    {
        string name1 = "cubemap_hall";
        WWWElement element1 = CRDownLoadManager.GetWWWAsset(name1, DownLoadType.DT_CubeMap);
        while (!element1.IsLoaded)
        {
            yield return 0;
        }
        cubeMap_Park = (Cubemap)element1.GetAsset();
        CRDownLoadManager.RemoveWWWAsset(element1);
        for (int i = 1; i < 5; i++)
        {
            if (parkCars[i].mCar)
            {
                parkCars[i].mCar.setCubeMap(cubeMap_Park);
            }
        }
    }


}
