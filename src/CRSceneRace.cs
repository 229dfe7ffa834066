/*
 * Runs one race scene from loading through to the result. SceneInit starts initRace, which loads
 * the reflection cubemap, the voice clips and both cars, and steps initScenePro from 0 to 100.
 * SceneUIInit loads the UI panels in a separate coroutine, and the base class polls both through
 * the progress and OK overrides. Once loading is finished, Update drives a state machine:
 * ChangeState does the one-time entry work for a SceneState, and ExecuteState does the per-frame
 * work for the prepare and game states. When the race ends, time is slowed and two Invoke delays
 * lead to ExecuteGameEndState, which builds the result and either sends it or goes back to the
 * guide scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CRSceneRace : CRSceneBase
{
    public Focus sceneCamera;
    /// <summary>
    /// Static singleton set in Awake and cleared in SceneDestroy. A second instance logs an error
    /// but still replaces the first.
    /// </summary>
    public static CRSceneRace instance;

    public SceneState currState;
    /// <summary>
    /// Holds the state that was active when Pause ran; Resume copies it back into currState.
    /// </summary>
    public SceneState pasuState;
    public PlayerControl controlPlayer;
    public AIControl controlAI;
    public CRRaceUIControl uiControl;

    bool initOk;		//初始化是否成功
    /// <summary>
    /// Counts seconds spent in SS_RacePrepare. When it passes StartTime, the game state begins.
    /// </summary>
    public float PrepareTime = 0;		//可以行驶前倒计时
    /// <summary>
    /// Counts seconds of actual racing. ExecuteGameEndState rounds it to hundredths for the result.
    /// </summary>
    public float GameTime = 0;

    /// <summary>
    /// The race ends once the player's moveDistance exceeds this value, which loadRaceCar sets from
    /// raceInfo.
    /// </summary>
    public float EndDistance = 0;
    CRConfigManager.RaceInfo raceInfo;
    /// <summary>
    /// Used only for style 2 races: the player distance beyond which the hidden finish line is
    /// switched on.
    /// </summary>
    float finshLineShow = 0;
    GameObject finshLine = null;
    /// <summary>
    /// Length of the countdown in seconds, also used as the duration of the prepare camera move.
    /// </summary>
    public static float StartTime = 8;

    public Cubemap cubeMap_Race; //地图的反射

    bool isUILoadOk;
    bool isSceneLoadOK;
    /// <summary>
    /// Loading progress from 0 to 100: the cubemap covers 0–25, audio 26–30, the player car 30–60
    /// and the opponent car 60–95.
    /// </summary>
    float initScenePro;

    void Awake()
    {
        // A duplicate is only logged; the newer component still takes over instance below.
        if (instance != null)
        {
            Debug.LogError(this.GetType().ToString() + " more than one! at GameObject:" + this.gameObject);
        }
        instance = this;
        Debuger.Log("CRSceneManager start");
    }
    protected override void SceneDestroy()
    {
        CRUIManager.instance.unRegisterGUI("UI_carRaceTop");
        CRUIManager.instance.unRegisterGUI("UI_carReady");
        CRUIManager.instance.unRegisterGUI("UI_carRaceTip");
        instance = null;
    }
    protected override void SceneInit()
    {
        base.SceneInit();
        Debuger.Log("##------------->1");
        isUILoadOk = false;
        isSceneLoadOK = false;
        initScenePro = 0;
        // Update runs no state logic until isSceneLoadOK is set, and SS_None has no per-frame
        // work.
        currState = SceneState.SS_None;
        //setting main camera
        foreach (Camera cam in Camera.allCameras)
        {
            // Tagging the camera named "Main Camera" lets Camera.main on the next line find it.
            if (cam.name == "Main Camera")
            {
                cam.tag = "MainCamera";
            }
        }
        // Reuses an existing Focus component on the main camera, or adds one if none is found.
        sceneCamera = Camera.main.gameObject.GetComponent<Focus>();
        if (!sceneCamera)
        {
            sceneCamera = Camera.main.gameObject.AddComponent<Focus>();
        }
        //=====音效
        gameObject.AddComponent<AudioSource>();
        // Every shared material whose shader is named Unlit/Texture or Unlit/Transparent gets the
        // shader that Shader.Find returns for that same name. Shared materials are changed for
        // every renderer that uses them.
        Renderer[] renders = Object.FindObjectsOfType<Renderer>();

        foreach (Renderer r in renders)
        {
            foreach (Material m in r.sharedMaterials)
            {
                if (m.shader.name == "Unlit/Texture")
                    m.shader = Shader.Find("Unlit/Texture");
                if (m.shader.name == "Unlit/Transparent")
                    m.shader = Shader.Find("Unlit/Transparent");
            }
        }


        StartCoroutine(initRace());
    }
    protected override void SceneUIInit()
    {
        StartCoroutine(LoadSceneUI());
    }
    private IEnumerator LoadSceneUI()
    {

        // The dial panel name depends on the player car's dial type, so controlPlayer must already
        // exist when this runs.
        string dialName = CRRaceUIControl.getUIDialByType(controlPlayer.carDial);
        yield return StartCoroutine(LoadUI(dialName, true));
        yield return StartCoroutine(LoadUI("UI_carRaceTop", true));
        yield return StartCoroutine(LoadUI("UI_carReady", true));
        yield return StartCoroutine(LoadUI("UI_carRaceTip", true));

        yield return StartCoroutine(LoadUI("UI_MsgChange", true));

        // The "as" cast yields null if the registered UI is not a UI_carDial.
        UI_carDial ui = CRUIManager.getUI(dialName) as UI_carDial;
        uiControl = gameObject.AddComponent<CRRaceUIControl>();
        uiControl.Init(ui);
        //设置UI
        while (!uiControl.isLoadOK())
            yield return 0;

        uiControl.initData(controlPlayer);

        isUILoadOk = true;
    }

    /// <summary>
    /// Requests a 2D UI, waits until the UI manager reports it exists, then waits two more frames
    /// before the caller continues.
    /// </summary>
    IEnumerator LoadUI(string name, bool isShow)
    {
        CRUIManager.instance.Show2DUI(name, isShow);
        while (!CRUIManager.isUIExist(name))
            yield return 0;
        yield return 0;
        yield return 0;
    }
    protected override float getSceneInitProgress()
    {
        return initScenePro;
    }
    protected override float getSceneUIProgress()
    {
        // UI loading reports no partial progress; only isSceneUIInitOK signals completion.
        return 0;
    }
    protected override bool isSceneInitOK()
    {
        return isSceneLoadOK;
    }
    protected override bool isSceneUIInitOK()
    {
        return isUILoadOk;
    }
    protected override void SceneInitFinish()
    {
        UI_carLoading.instance.Show(false);
        // When a talk runs first, the camera is placed at the prepare position and the race stays
        // idle in SS_None until StartRace is called.
        if (CRRaceManager.instance.CheckTalkStart())
        {

            controlPlayer.mCar.setCamPos(new Vector3(-5, 1.2f, -4.5f));
            ChangeState(SceneState.SS_None);
        }
        else
        {
            StartRace();
        }
        Debuger.Log("@---CRRaceManager.raceType=" + CRRaceManager.raceType);
        // For this guide level the guide overlay is shown and player input is turned off.
        if (CRRaceManager.raceType == CarRaceType.CRT_Guide && CRRaceManager.currLevel == 900001u)
        {
            CRUIManager.instance.Show2DUI("UI_Guide3");
            controlPlayer.setGetInput(false);
        }
    }

    protected override void PacketProc(int id, System.IO.Stream body)
    {

    }
    void Update()
    {

        // While the guide overlay is enabled it receives the tick, and Escape does not open the
        // pause prompt.
        if (UI_Guide3.instance && UI_Guide3.instance.isEnable)
        {
            UI_Guide3.instance.tick();
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                showPause();
            }
        }


        if (isSceneLoadOK)
            ExecuteState();
    }
    public void showPause()
    {

        // Pausing is refused while the guide overlay is active.
        if (UI_Guide3.instance && UI_Guide3.instance.isEnable)
        {
            return;
        }


        Pause();

        // The prompt calls exit with the chosen button type.
        UI_Notice.instance.ShowMsgAB(CRConfigManager.mWords[265], exit);
    }

    void exit(int type)
    {
        // Type 1 leaves for the garage; any other value resumes the race.
        if (type == 1)
        {
            CRSceneManager.instance.ChangeScene(CRSceneType.CST_Garage);
        }
        else
        {
            Resume();
        }
    }
    /// <summary>
    /// 初始化赛车列表需要的数据
    /// </summary>
    IEnumerator initRace()
    {
        // Seeds Unity's random generator from the server time, truncated to int.
        Random.seed = (int)CRTimeManager.serverTime;
        yield return StartCoroutine(loadCubeMap());
        yield return StartCoroutine(LoadAudio());
        yield return StartCoroutine(loadRaceCar());
        yield return 0;
        yield return 0;
        initScenePro = 95;
        yield return StartCoroutine(initSceneObejct());
        initScenePro = 100;
        yield return 0;
        yield return 0;
        // Set last, so Update starts running states only after every load step has finished.
        isSceneLoadOK = true;
    }

    IEnumerator LoadAudio()
    {

        // Each clip is preloaded in turn, moving progress from 26 to 30.
        yield return StartCoroutine(CRVoiceManager.instance.PreLoadAudio("ready_1"));
        initScenePro = 26;
        yield return StartCoroutine(CRVoiceManager.instance.PreLoadAudio("ready_2"));
        initScenePro = 27;
        yield return StartCoroutine(CRVoiceManager.instance.PreLoadAudio("ready_3"));
        initScenePro = 28;
        yield return StartCoroutine(CRVoiceManager.instance.PreLoadAudio("ready_go"));
        initScenePro = 29;
        yield return StartCoroutine(CRVoiceManager.instance.PreLoadAudio("race_end2"));
        initScenePro = 30;


    }
    IEnumerator loadCubeMap()
    {
        string name = "cubemap_race";
        WWWElement element = CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_CubeMap);
        while (!element.IsLoaded)
        {
            // Progress follows the download. For example, a DownLoadProgress of 0.4 gives 10.
            initScenePro = element.DownLoadProgress * 25;
            yield return 0;
        }
        cubeMap_Race = (Cubemap)element.GetAsset();
        // The element is released once the cubemap has been taken from it.
        CRDownLoadManager.RemoveWWWAsset(element);
    }
    IEnumerator loadRaceCar()
    {
        // Chooses the player car in this order: the guide car for guide races, the current car
        // when raceCarID is 0, a best-case car built from the id for random races, and otherwise
        // the owned car with that id.
        CRCarManager.CarInfo info;
        if (CRRaceManager.raceType == CarRaceType.CRT_Guide)
        {
            info = CRGuideManger.guideCar;
        }
        else if (CRRaceManager.raceCarID == 0)
            info = CRCarManager.currCarInfo;
        else if (CRRaceManager.raceType == CarRaceType.CRT_Random)
        {
            info = CRCarManager.instance.CreateBestCarInfo(CRRaceManager.raceCarID);
        }
        else
            info = CRCarManager.ownCars[CRRaceManager.raceCarID];

        raceInfo = CRRaceManager.getCurrRaceInfo();

        // The config AI level is replaced with 10 for random races and with 5 for test ladder
        // races.
        int AiLevel = raceInfo.AILevel;

        if (CRRaceManager.raceType == CarRaceType.CRT_Random)
        {
            AiLevel = 10;
        }


        GameObject carObject = new GameObject("control_AI");
        // Friend and ladder races, and daily races that have recorded ghost operations, replay
        // those operations through GhostControl. Every other race type uses a configured AI car.
        if (CRRaceManager.raceType == CarRaceType.CRT_Friend || CRRaceManager.raceType == CarRaceType.CRT_Ladder || (CRRaceManager.raceType == CarRaceType.CRT_Daily && !string.IsNullOrEmpty(CRRaceManager.ghostCarOperation)))
        {
            controlAI = carObject.AddComponent<GhostControl>();
            controlAI.parseInfo(CRRaceManager.ghostCarOperation);
        }
        else
        {
            controlAI = carObject.AddComponent<AIControl>();
            InitRaceCarInfo aiInfo;
            if (CRRaceManager.raceType == CarRaceType.CRT_TestLadder)
            {
                aiInfo = getAICarInfo(1003);
                AiLevel = 5;
            }
            else
            {
                aiInfo = getAICarInfo(raceInfo.AICar);
            }
            if (CRRaceManager.raceType == CarRaceType.CRT_Practice)
            {
                aiInfo.canUseN2o = true;
            }
            controlAI.initRaceCar(aiInfo);
        }

        // carObject is reused for the player's GameObject; the AI object is still reachable
        // through controlAI.
        carObject = new GameObject("control_Player");
        controlPlayer = carObject.AddComponent<PlayerControl>();

        carObject.AddComponent<MuiscHandle>();

        InitRaceCarInfo carInfo = getRaceCarInfo(info);

        // In random races the player can always use nitrous, whatever is equipped.
        if (CRRaceManager.raceType == CarRaceType.CRT_Random)
        {
            carInfo.canUseN2o = true;
        }

        controlPlayer.initRaceCar(carInfo);



        // Both cars are parented to their start points with zero local position and rotation.
        controlPlayer.transform.parent = CRSceneAsset.instance.PlayerStartPoint;
        controlPlayer.transform.localPosition = Vector3.zero;
        controlPlayer.transform.localEulerAngles = Vector3.zero;

        controlAI.transform.parent = CRSceneAsset.instance.AIStartPoint;
        controlAI.transform.localPosition = Vector3.zero;
        controlAI.transform.localEulerAngles = Vector3.zero;

        // The player car loads first, then the opponent. A player loadCarPro of 0.5 gives progress
        // 45; an opponent loadCarPro of 0.5 gives 77.5.
        controlPlayer.loadRaceCar();
        while (!controlPlayer.isLoadCarOK)
        {
            initScenePro = 30 + controlPlayer.loadCarPro * 30;
            yield return 0;
        }
        controlAI.loadRaceCar();

        while (!controlAI.isLoadCarOK)
        {
            initScenePro = 60 + controlAI.loadCarPro * 35;
            yield return 0;
        }
        // The AI level and the player reference are set only after the opponent car has loaded.
        controlAI.setAILevel(AiLevel);
        controlAI.player = controlPlayer.mCar;
        //初始化赛道
        AnimationClip playerPath = CRSceneAsset.instance.playerAniClip;
        AnimationClip aiPath = CRSceneAsset.instance.aiAniClip;

        finshLine = GameObject.Find("race_finish_line");
        // In style 2, raceTime is multiplied by the path clip length. For example, 3 × 40 gives an
        // EndDistance of 120, and the line is hidden until the distance passes 120 − 32 = 88.
        if (raceInfo.style == 2)
        {
            EndDistance = raceInfo.raceTime * playerPath.length;
            if (finshLine)
            {
                finshLineShow = EndDistance - playerPath.length * 0.8f;
                finshLine.SetActive(false);
            }
        }
        else
        {
            // Otherwise raceTime is the distance itself.
            EndDistance = raceInfo.raceTime;
            if (finshLine)
            {
                // The finish line is placed by sampling the player path clip at time EndDistance
                // on a temporary Animation under the player start point. It is then shifted 2.55
                // along its local x axis and detached.
                finshLine.transform.parent = CRSceneAsset.instance.PlayerStartPoint;
                Animation fa = finshLine.GetComponent<Animation>();
                if (!fa)
                {
                    fa = finshLine.AddComponent<Animation>();
                }
                fa.AddClip(playerPath, playerPath.name);
                fa.clip = fa.GetClip(playerPath.name);
                fa.Play();
                fa[fa.clip.name].time = EndDistance;
                fa[fa.clip.name].enabled = true;
                fa.Sample();
                GameObject.Destroy(fa);
                finshLine.transform.Translate(2.55f, 0, 0);
                finshLine.transform.parent = null;
            }
        }

        // Looping the path clips lets distances longer than one clip length keep going around the
        // track.
        playerPath.wrapMode = WrapMode.Loop;
        aiPath.wrapMode = WrapMode.Loop;
        controlPlayer.mCar.addRacePath(playerPath);
        controlAI.mCar.addRacePath(aiPath);
        Debuger.Log("#####EndDistance = " + EndDistance);
        controlPlayer.mCar.setCubeMap(cubeMap_Race);
        controlAI.mCar.setCubeMap(cubeMap_Race);
        sceneCamera.initCamera(raceInfo.racePathName);
        sceneCamera.setTargetCar(controlPlayer.mCar);
        // The opponent car's sound is stopped, so only the player car is heard.
        controlAI.mCar.stopSound();
        yield return 0;
    }

    private InitRaceCarInfo getRaceCarInfo(CRCarManager.CarInfo info)
    {
        InitRaceCarInfo data = new InitRaceCarInfo();
        data.carID = info.car_id;
        data.carColor = info.carData.Equipt.Color;
        data.carNum = info.carData.Equipt.Licenseplate;
        data.carDial = info.carData.Equipt.DialType;
        data.carPaint = info.carData.Equipt.Paster;
        data.acceleratePoint = info.attribute.accelerate;
        data.topSpeedPoint = info.attribute.speed;
        data.giftPoint = info.attribute.grip;
        data.controlPoint = info.attribute.handling;
        // Gearbox, engine and nitrous IDs are read from cfg_CarChanges, keyed first by car_id and
        // then by the equipped value in each slot.
        uint gearbox = (uint)CRConfigManager.cfg_CarChanges[info.car_id][info.carData.Equipt.GearboxManual].cc_gearbox_manual;
        data.gearID = gearbox;
        uint engine = (uint)CRConfigManager.cfg_CarChanges[info.car_id][info.carData.Equipt.Engine].cc_engine;
        data.engineID = engine;
        uint nitrous = (uint)CRConfigManager.cfg_CarChanges[info.car_id][info.carData.Equipt.N2o].cc_n20;
        data.nitrousID = nitrous;
        data.carSpoiler = (int)info.carData.Equipt.SpoilerType;
        CRConfigManager.CarChangeObj wheelChange = CRConfigManager.cfg_CarChanges[info.car_id][info.carData.Equipt.Wheel];
        // The wheel size comes from the module that the equipped wheel change points to, through
        // cc_wheel and md_other1.
        CRConfigManager.ModulesObj moduleInfo = CRConfigManager.cfg_Modules[wheelChange.cc_wheel];
        data.carWheelType = (int)info.carData.Equipt.WheelType;
        data.carWheelSize = moduleInfo.md_other1;
        // Nitrous is usable only when the N2o slot value is above 0. N2oNum is the player's
        // nitrogen count.
        if (info.carData.Equipt.N2o > 0)
        {
            data.canUseN2o = true;
        }
        else
        {
            data.canUseN2o = false;
        }
        data.N2oNum = CRPlayerManager.mPlayerData.Nitrogen;
        return data;
    }
    private InitRaceCarInfo getAICarInfo(uint aiID)
    {
        // Builds the opponent setup from the cfg_ai entry. Plate number and dial are not set, and
        // nitrous is always allowed.
        InitRaceCarInfo data = new InitRaceCarInfo();
        CRConfigManager.AICarInfo ai = CRConfigManager.cfg_ai[aiID];
        Debuger.Log("aiID=" + aiID);
        data.carID = (uint)ai.carID;
        data.carColor = ai.carColor;
        data.carPaint = (uint)ai.carDecoration;
        data.acceleratePoint = ai.accelerate;
        data.topSpeedPoint = ai.speed;
        data.giftPoint = ai.grip;
        data.controlPoint = ai.handling;
        data.gearID = (uint)ai.carGearBox;
        data.engineID = (uint)ai.carEngine;
        data.nitrousID = (uint)ai.carN2o;
        data.carSpoiler = ai.carSpoiler;
        data.carWheelType = ai.carWheelType;
        data.carWheelSize = ai.carWheelSize;
        data.canUseN2o = true;
        return data;
    }
    IEnumerator initSceneObejct()
    {
        yield return 0;
    }
    /// <summary>
    /// 暂停比赛用于暂停菜单
    /// </summary>
    public void Pause()
    {
        // The guard stops a second Pause from overwriting pasuState with SS_RacePause, which would
        // leave Resume with nothing to return to.
        if (currState != SceneState.SS_RacePause)
        {
            pasuState = currState;
            ChangeState(SceneState.SS_RacePause);
        }
    }
    /// <summary>
    /// 继续比赛暂停菜单使用
    /// </summary>
    public void Resume()
    {
        // Resume copies the saved state back directly instead of calling ChangeState, so entry
        // actions such as restarting the cars do not run again.
        controlPlayer.mCar.playSound();
        currState = pasuState;
    }
    /// <summary>
    /// 开始比赛
    /// </summary>
    public void StartRace()
    {
        ChangeState(SceneState.SS_RacePrepare);
    }

    //-----------------------------------------------------------------
    void ChangeState(SceneState s)
    {
        // The state is stored first, and then the entry work for the new state runs.
        currState = s;
        switch (s)
        {
            case SceneState.SS_RacePrepare:
                GameTime = 0;
                PrepareTime = 0;
                // During the countdown, the camera moves from (-5, 1.2, -4.5) to (-4.5, 2.5, -4)
                // over StartTime seconds.
                controlPlayer.mCar.setCamPos(new Vector3(-5, 1.2f, -4.5f));
                controlPlayer.mCar.moveCam(new Vector3(-4.5f, 2.5f, -4), StartTime);
                break;

            case SceneState.SS_RaceGame:
                controlAI.StartGame();
                controlPlayer.StartGame();
                uiControl.gameStart();
                controlPlayer.mCar.moveCam(2);
                break;

            case SceneState.SS_RaceEnd:
                controlPlayer.EndGame();
                controlAI.mCar.stopSound();
                controlPlayer.mCar.stopSound();
                // Time is slowed to 0.1, and both the camera move and the Invoke use 2 × 0.1 = 0.2
                // seconds. Invoke counts scaled time, so at this scale that is about two real
                // seconds.
                Time.timeScale = 0.1f;
                controlPlayer.mCar.moveCam(new Vector3(-6.5f, 2.6f, -5.5f), 2 * Time.timeScale);
                sceneCamera.stopEffect();
                Invoke("endTimeScaleEffect", 2 * Time.timeScale);
                CRVoiceManager.instance.PlayAudio("race_end2");
                break;
            case SceneState.SS_RacePause:
                controlAI.stop();
                controlPlayer.stop();
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// Only the prepare and game states have per-frame work; SS_RaceEnd is finished by Invoke
    /// calls.
    /// </summary>
    private void ExecuteState()
    {
        switch (currState)
        {
            case SceneState.SS_RacePrepare:
                ExecutePrepareState();
                break;

            case SceneState.SS_RaceGame:
                ExecuteGameState();
                break;
            case SceneState.SS_RaceEnd:
                break;
            default:
                break;
        }
    }
    private void ExecutePrepareState()
    {
        // With StartTime set to 8, the switch to racing happens on the first frame after 8 seconds
        // have passed.
        PrepareTime += Time.deltaTime;

        uiControl.update();
        controlAI.Tick();
        controlPlayer.Tick();

        if (PrepareTime > StartTime)
        {
            ChangeState(SceneState.SS_RaceGame);
        }
    }
    private void ExecuteGameState()
    {
        // The end check comes before GameTime is increased, so the frame that crosses EndDistance
        // adds no time.
        if (controlPlayer.mCarInfo.moveDistance > EndDistance)
        {
            ChangeState(SceneState.SS_RaceEnd);
            return;
        }

        GameTime += Time.deltaTime;

        controlAI.Tick();
        controlPlayer.Tick();

        uiControl.update();


        // In style 2 races, the hidden finish line appears once the player passes finshLineShow.
        if (raceInfo.style == 2 && finshLine && controlPlayer.mCarInfo.moveDistance > finshLineShow)
        {
            finshLine.SetActive(true);
        }
    }

    /// <summary>
    /// Restores normal time, freezes the camera, and after two more seconds sends or applies the
    /// result.
    /// </summary>
    void endTimeScaleEffect()
    {
        Time.timeScale = 1;
        sceneCamera.updatePos();
        sceneCamera.enabled = false;
        Invoke("ExecuteGameEndState", 2);
    }

    void ExecuteGameEndState()
    {
        controlAI.stop();
        controlPlayer.stop();
        // Time is stored in hundredths. For example, 45.678 seconds becomes 4568.
        uint endTime = (uint)Mathf.Round(GameTime * 100);
        CRRaceManager.raceResult.Time = endTime;
        CRRaceManager.aiCarEndTime = controlAI.getFinishTime();
        Debuger.Log("ai endTime=" + CRRaceManager.aiCarEndTime);
        int no2 = (int)controlPlayer.mCarInfo.useNO2;
        // A negative nitrous count is reported as 0.
        no2 = no2 > 0 ? no2 : 0;
        string controlInfo = controlPlayer.getRaceControlInfo();
        CRRaceManager.raceScore = controlPlayer.getRaceGearState();
        // The player wins unless the opponent is both further along and has a rounded finish time
        // below the player's. Neither condition alone is enough.
        uint isWin = 1;
        if (controlAI.mCarInfo.moveDistance > controlPlayer.mCarInfo.moveDistance && Mathf.Round(controlAI.getFinishTime() * 100) < endTime)
        {
            isWin = 0;
        }
        CRRaceManager.raceResult.Result = isWin;

        Debuger.Log("=========================================");
        Debuger.Log("receResult: time=" + GameTime.ToString("f2") + " result=" + isWin + " no2=" + no2 + " distance=" + EndDistance);
        Debuger.Log("result:" + controlInfo);
        Debuger.Log("=========================================");

        // The first three entries of the gear state are sent, so the list must have at least three
        // elements.
        uint gear1 = (uint)CRRaceManager.raceScore[0];
        uint gear2 = (uint)CRRaceManager.raceScore[1];
        uint gear3 = (uint)CRRaceManager.raceScore[2];

        CRUIManager.instance.HideUI("UI_carDial");

        Debuger.Log("$$======>CRRaceManager.raceType=" + CRRaceManager.raceType);
        // Guide races record guide progress for the two listed levels and move to the next guide
        // step. All other races send the result to the server.
        if (CRRaceManager.raceType == CarRaceType.CRT_Guide)
        {
            if (CRRaceManager.currLevel == 900001u)
            {
                NetworkMgr.m_pSend.SEND_CG_GuideRecord(910008u);
            }
            else if (CRRaceManager.currLevel == 900002u)
            {
                NetworkMgr.m_pSend.SEND_CG_GuideRecord(920011u);
            }
            CRSceneManager.instance.ChangeScene(CRSceneType.CST_Guide);
            CRGuideManger.instance.NextGuide();
        }
        else
            NetworkMgr.m_pSend.SEND_CG_REQ_RACE_RESULT(endTime, isWin, controlInfo, (uint)no2, gear1, gear2, gear3);
    }
}
