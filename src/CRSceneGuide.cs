/*
 * Runs the guide garage scene. SceneInit prepares the main camera's orbit controller, a shared
 * pivot transform and the light, and builds a fixed guide car description. It then starts
 * coroutines that download the car model and the garage cubemap. SceneUIInit loads two panels in
 * sequence, calls GuideShow with 1001 and sets the flag that isSceneUIInitOK reports. Init counts
 * as done once both the car component and the cubemap exist, whichever coroutine finishes last.
 * Each garage frame, drag input feeds velocities with acceleration and decay, and these orbit the
 * camera around the pivot through static angles on CRMainCamera.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Msg;

using System.Collections;
using System;
using System.Collections.Generic;

public class CRSceneGuide : CRSceneBase
{
    /// <summary>
    /// Set by Awake and cleared by SceneDestroy; a second instance logs an error and then replaces
    /// the first.
    /// </summary>
    public static CRSceneGuide instance;
    public CRMainCamera sceneCamera;
    /// <summary>
    /// Static, so it outlives this component. SceneInit recreates it whenever Unity's object test
    /// reports it missing. It is the camera target and the car's position offset.
    /// </summary>
    public static Transform pGarageLTP;
    public SceneState currState;
    public Cubemap cubeMap_Garage;

    /// <summary>
    /// Orbit angles in degrees, sent to CRMainCamera every garage frame; changeState seeds them and
    /// SetXandY overwrites them.
    /// </summary>
    private float x;
    private float y;
    private float lastDistance;
    private bool isUILoadOk;
    /// <summary>
    /// Horizontal orbit velocity added to x each frame; it keeps coasting after the drag ends until
    /// decay brings it to zero.
    /// </summary>
    private float nc_speed;
    /// <summary>
    /// Vertical counterpart of nc_speed, subtracted from y each frame.
    /// </summary>
    public float ync_speed;
    /// <summary>
    /// The guide car now on show; loadShowCar destroys its GameObject before assigning the
    /// replacement.
    /// </summary>
    CRCar nowGuideCar = new CRCar();

    /// <summary>
    /// Horizontal tuning: acc scales drag input, dec is the decay per second, max caps the
    /// magnitude and min is the floor applied while dragging.
    /// </summary>
    private float nc_acc = 2f;
    private float nc_dec = 1f;
    private float nc_max = 10f;
    private float nc_min = 0.7f;

    /// <summary>
    /// Vertical tuning with the same meanings as the horizontal set; these fields are public.
    /// </summary>
    public float ync_acc = 1.8f;
    public float ync_dec = 0.5f;
    public float ync_max = 8f;
    public float ync_min = 0.5f;


    void Awake()
    {
        if (instance != null)
        {
            Debuger.LogError(this.GetType().ToString()+" more than one! at GameObject:" + this.gameObject);
        }
        instance = this;
        Debuger.Log("CRSceneGuide start");
    }

    protected override void SceneDestroy()
    {
        instance = null;
    }

    protected override void SceneInit()
    {
        base.SceneInit();
        isUILoadOk = false;

        // Reuses the orbit controller already on the main camera and adds one only when absent.
        sceneCamera = Camera.main.gameObject.GetComponent<CRMainCamera>();
        if (!sceneCamera)
        {
            sceneCamera = Camera.main.gameObject.AddComponent<CRMainCamera>();
        }

        GameObject garage = null;

        if (!CRSceneGuide.pGarageLTP)
        {
            garage = new GameObject("pGarageLTP");
            CRSceneGuide.pGarageLTP = garage.transform;
            CRSceneGuide.pGarageLTP.position = new Vector3(0.0f, 0.06f, 0.0f);
            CRSceneGuide.pGarageLTP.position += Util.CarYOffset;
        }
        // Each renderer whose shared material uses a shader named Unlit/Texture gets the shader
        // Shader.Find returns for that name. Because the material is shared, every renderer using
        // it changes.
        Renderer[] objs = FindObjectsOfType<Renderer>();

        foreach (Renderer obj in objs)
        {
            if (obj.sharedMaterial.shader.name == "Unlit/Texture")
            {
                obj.sharedMaterial.shader = Shader.Find("Unlit/Texture");
            }
        }

        garage = GameObject.Find("Directional light");
        if (garage)
        {
            garage.transform.localEulerAngles = new Vector3(60, 120, 0);
        }

        // CreateGuideCar must run first, because GuideShowCar reads CRGuideManger.guideCar;
        // changeState then aims the camera at the pivot created above.
        this.CreateGuideCar();
        this.GuideShowCar(CRGuideManger.guideCar);
        this.changeState(SceneState.SS_Garage);
        StartCoroutine(loadCubeMap());
    }

    /// <summary>
    /// The placeholder CarInfo only supplies car_id to the message. It is replaced by the result of
    /// CRCarManager.CreateCarInfo, built from a fixed message with equipment levels of 3 and zeroed
    /// extended values.
    /// </summary>
    public void CreateGuideCar()
    {
        CRGuideManger.guideCar = new CRCarManager.CarInfo();
        CRGuideManger.guideCar.car_id = 1000001;
        Msg.MsgCar msgCar = new Msg.MsgCar();
        msgCar.Carsdb = new Msg.CarsDB();
        msgCar.Carsdb.Modelid = (uint)CRGuideManger.guideCar.car_id;
        Msg.MsgEquipt msgEquipt = new Msg.MsgEquipt();
        msgEquipt.Cid = 0;
        msgEquipt.Modelid = (uint)CRGuideManger.guideCar.car_id;
        msgEquipt.Engine = 3;
        msgEquipt.N2o = 3;
        msgEquipt.GearboxManual = 3;
        msgEquipt.Wheel = 3;
        msgEquipt.Spoiler = 3;
        msgEquipt.Color = "DC143C";
        msgEquipt.Paster = 1;
        msgEquipt.WheelType = 1;
        msgEquipt.SpoilerType = 1;
        msgEquipt.DialType = 3;
        msgCar.Equipt = msgEquipt;
        Msg.ExtendVal extendSave = new Msg.ExtendVal();
        extendSave.Jisu = 0;
        extendSave.Jiasu = 0;
        extendSave.Zhuadili = 0;
        extendSave.Kongzhi = 0;
        msgCar.ExtendSave = extendSave;
        CRGuideManger.guideCar = CRCarManager.instance.CreateCarInfo(msgCar);
    }


    protected override void SceneUIInit()
    {
        base.StartCoroutine(LoadSceneUI());
    }

    /// <summary>
    /// Loads the panels one after the other so UI_Guide exists before GuideShow runs; isUILoadOk is
    /// set last.
    /// </summary>
    IEnumerator LoadSceneUI()
    {
        yield return StartCoroutine(LoadUI("UI_GuidecarMain", true));
        yield return StartCoroutine(LoadUI("UI_Guide", true));
        CRGuideManger.instance.GuideShow(1001);
        isUILoadOk = true;
    }

    public void GuideShowCar(CRCarManager.CarInfo carInfo)
    {
        StartCoroutine(loadShowCar(carInfo));
    }

    /// <summary>
    /// Shows the loading bar and polls the download once per frame, mirroring its progress. It then
    /// replaces the previous car with a new CRCar added to the downloaded object.
    /// </summary>
    IEnumerator loadShowCar(CRCarManager.CarInfo carInfo) {
        yield return 0;
        yield return 0;
        Debuger.Log("=================================UI_carUILoading.instance=" + UI_carUILoading.instance);
        UI_carUILoading.instance.Show(true);
        UI_carUILoading.instance.SetCarPro(0);
        uint carID = (uint)carInfo.car_id;
        string name = CRConfigManager.cfg_Cars[carID].car_model;
        WWWElement element = CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_Car);
        while (!element.IsLoaded)
        {
            UI_carUILoading.instance.SetCarPro(element.DownLoadProgress);
            yield return 0;
        }

        // Destroying the old car's object before assigning the new one leaves a single guide car
        // in the scene.
        if (nowGuideCar != null)
        {
            UnityEngine.Object.Destroy(nowGuideCar.gameObject);
        }

        GameObject car = (GameObject)element.GetAsset();
        nowGuideCar = car.AddComponent<CRCar>();
        nowGuideCar.setCarConfig(carInfo);
        // The pivot offset applies only while the current scene type is the guide scene.
        if (CRSceneManager.currSceneType == CRSceneType.CST_Guide)
        {
            nowGuideCar.setPostionOffset(CRSceneGuide.pGarageLTP.position);
        }
        // If the cubemap has not arrived yet, the car is left without it here.
        if (instance.cubeMap_Garage)
        {
            nowGuideCar.setCubeMap(instance.cubeMap_Garage);
        }
        // The download element is released only after the asset has been taken and configured.
        CRDownLoadManager.RemoveWWWAsset(element);
        UI_carUILoading.instance.SetCarPro(1);
        UI_carUILoading.instance.Show(false);
    }

    /// <summary>
    /// Requests the panel and polls until CRUIManager reports it exists, then yields two more
    /// frames before the caller continues.
    /// </summary>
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

    /// <summary>
    /// While a car download is tracked, it reports 80 percent of that download's progress (progress
    /// 0.5 gives 0.4); otherwise it returns 100.
    /// </summary>
    protected override float getSceneInitProgress()
    {
        if (CRCarManager.currCarWWWElement != null)
        {
            return ((float)CRCarManager.currCarWWWElement.DownLoadProgress) * 0.8f;
        }

        return 100;
    }

    protected override float getSceneUIProgress()
    {
        return 0;
    }

    /// <summary>
    /// Ready only when both the guide car component and the garage cubemap exist. They come from
    /// separate coroutines, so either may arrive last.
    /// </summary>
    protected override bool isSceneInitOK()
    {
        if (nowGuideCar && cubeMap_Garage)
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

    protected override void SceneInitFinish()
    {
        UI_carLoading.instance.Show(false);
        CRVoiceManager.instance.PlayBGM("bg_garage");
    }

    protected override void PacketProc(int id, System.IO.Stream body)
    {
    }


    /// <summary>
    /// Only SS_Garage does more than store the state. It resets the angles to -220 and 20, sets
    /// distance 5 within a maximum of 7, targets the pivot and clears new-car state in
    /// CRCarManager.
    /// </summary>
    public void changeState(SceneState s)
    {
        currState = s;
        switch (s)
        {
            case SceneState.SS_Garage:
                {
                    x = -220;
                    y = 20;
                    sceneCamera.setMaxDistance(7);
                    sceneCamera.setDistance(5);
                    sceneCamera.SetTarget(CRSceneGuide.pGarageLTP);
                    CRCarManager.instance.ClearNewCarLogo();
                    CRCarManager.instance.ClearNewCar();
                }
                break;
        }
    }

    /// <summary>
    /// Reads the point from CRCarManager.showCar, so a show car must be set when this is called.
    /// </summary>
    public void moveCameraToCar(CarPoint point)
    {
        Transform pointTrans = CRCarManager.showCar.getCameraPoint(point);
        sceneCamera.moveToPoint(pointTrans);
    }

    void Update()
    {
        ExecuteInput();
    }

    /// <summary>
    /// States other than SS_Garage get no input handling.
    /// </summary>
    void ExecuteInput()
    {
        switch (currState)
        {
            case SceneState.SS_Garage:
                {
                    ExecuteInputOnGarage();
                }
                break;
        }
    }

    void ExecuteInputOnGarage()
    {
        float deltaX = 0;
        float deltaY = 0;
        CRInputManager.CRInput.GetDeltaPosition(out deltaX, out deltaY);
        SetGaragePosition(deltaX, deltaY);
    }

    /// <summary>
    /// Turns drag deltas into two velocities with a dead zone, a cap, a minimum while dragging and
    /// a constant decay. It adds them to the orbit angles, clamps y and forwards wheel zoom.
    /// </summary>
    private void SetGaragePosition(float deltaX, float deltaY)
    {
        // Returning here skips decay and movement, so any momentum is frozen, not lost, while the
        // pointer is over a panel.
        if (CRUIManager.isInUIPanel())
        {
            return;
        }
        if (CRInputManager.CRInput.GetInputType() == InputType.Move)
        {
            // Deltas under 0.6 count as zero; a zero delta also skips the minimum-speed rules
            // below.
            if (Mathf.Abs(deltaX) < 0.6)
            {
                deltaX = 0;
            }
            nc_speed += deltaX * nc_acc * Time.deltaTime;
            if (nc_speed > nc_max)
            {
                nc_speed = nc_max;
            }
            if (nc_speed < -nc_max)
            {
                nc_speed = -nc_max;
            }
            // While dragging, the speed is forced to at least nc_min in the drag direction, which
            // also flips an opposite speed at once. Example: deltaX 2 and deltaTime 0.02 add 0.08,
            // which is raised to 0.7.
            if (deltaX > 0 && nc_speed < nc_min)
            {
                nc_speed = nc_min;
            }
            if (deltaX < 0 && nc_speed > -nc_min)
            {
                nc_speed = -nc_min;
            }

            if (Mathf.Abs(deltaY) < 0.6)
            {
                deltaY = 0;
            }
            ync_speed += deltaY * ync_acc * Time.deltaTime;
            if (ync_speed > ync_max)
            {
                ync_speed = ync_max;
            }
            if (ync_speed < -ync_max)
            {
                ync_speed = -ync_max;
            }
            if (deltaY > 0 && ync_speed < ync_min)
            {
                ync_speed = ync_min;
            }
            if (deltaY < 0 && ync_speed > -ync_min)
            {
                ync_speed = -ync_min;
            }
        }

        // symbol has the opposite sign to the speed, so decay pulls it toward zero at nc_dec per
        // second. An overshoot makes the product positive and zeroes the speed: 0.01 minus 1×0.02
        // gives -0.01, and -0.01 × -1 = 0.01 > 0, so the speed becomes 0.
        if (nc_speed != 0)
        {
            int symbol = nc_speed < 0 ? 1 : -1;
            nc_speed += symbol * nc_dec * Time.deltaTime;
            if (nc_speed * symbol > 0)
            {
                nc_speed = 0f;
            }
        }

        if (ync_speed != 0)
        {
            int symbol = ync_speed < 0 ? 1 : -1;
            ync_speed += symbol * ync_dec * Time.deltaTime;
            if (ync_speed * symbol > 0)
            {
                ync_speed = 0f;
            }
        }

        // Speeds are applied per frame; a positive vertical speed lowers y.
        x += nc_speed;
        y -= ync_speed;

        // Only y is limited; x grows without bound.
        y = ClampAngle(y, CRMainCamera.yMinLimit, CRMainCamera.yMaxLimit);

        float dis = CRInputManager.CRInput.GetWheelNum();
        if (Mathf.Abs(dis) > 0 && !CRUIManager.isInUIPanel())
        {
            sceneCamera.setWheel(dis);
        }
        // Angles go to CRMainCamera's static setter, not through the sceneCamera instance.
        CRMainCamera.SetXandY(x, y);
    }

    /// <summary>
    /// Later garage frames continue from these angles, with any remaining momentum still applied.
    /// </summary>
    public void SetXandY(float inx, float iny)
    {
        x = inx;
        y = iny;
    }

    /// <summary>
    /// Wraps by one turn at most before clamping: 370 becomes 10 and -400 becomes -40, then
    /// Mathf.Clamp applies the limits.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Storing the cubemap lets isSceneInitOK succeed; it is also applied to CRCarManager.showCar
    /// when one is set.
    /// </summary>
    IEnumerator loadCubeMap()
    {
        string name1 = "cubemap_garage";
        WWWElement element1 = CRDownLoadManager.GetWWWAsset(name1, DownLoadType.DT_CubeMap);
        while (!element1.IsLoaded)
        {
            yield return 0;
        }
        cubeMap_Garage = (Cubemap)element1.GetAsset();
        CRDownLoadManager.RemoveWWWAsset(element1);
        if (CRCarManager.showCar)
        {
            CRCarManager.showCar.setCubeMap(cubeMap_Garage);
        }
    }
}
