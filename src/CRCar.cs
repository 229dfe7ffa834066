/*
 * Caches parts of a car model's hierarchy in Awake: body shell materials, wheel mount points,
 * camera anchor points, license plate labels and the spoiler mount. It then applies appearance
 * settings from server car data: color, wheel type and size, paint, plate text and spoiler.
 * Wheels, spoiler and paint are fetched through CRDownLoadManager in coroutines. After each load,
 * the coroutine checks the current field again, so a newer request replaces an older one that
 * finishes late. The setters rely on the lists filled in Awake. The position helpers shift the
 * transform by the negated origin offset so that the origin child lands on the target.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 用来在场景中加载和控制车辆外观的类
/// </summary>
public class CRCar : MonoBehaviour
{
    
    /// <summary>
    /// Bounds used by clampWheelSize, so 25 becomes 21 and 10 becomes 15; the clamped size is part
    /// of the tyre asset name.
    /// </summary>
    const int MAX_Wheel_Size = 21;
    const int MIN_Wheel_Size = 15;
    public ObscuredUInt carID; //车的ID
  
    public string carColor;//车的颜色
    public string carNum;//设置车的牌照
    public ObscuredUInt carPaint; //车的喷漆ID
    /// <summary>
    /// The -1 start values can never equal clamped results (type at least 1, size at least 15), so
    /// the first changeCarWheels call always starts a load.
    /// </summary>
    public ObscuredInt carWheelType = -1; //轮子的安装类型
	public ObscuredInt carWheelSize = -1; //轮子的尺码
	public ObscuredInt carSpoiler; //car加载尾翼的ID
    public Transform mTram;//transform 的缓存
	/// <summary>
	/// Cleared when LoadWheels starts and set again when it ends, even if the loaded wheels were
	/// discarded because a newer type or size was requested.
	/// </summary>
	public bool isWheelLoadOk=false;
    public Transform CarOrigion;
    /// <summary>
    /// Negated local position of the origin child; adding it to a target point is how the
    /// setPostion overloads put the origin on that point.
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Holds the c_shell material plus any "shacheqian" parts under the wheels; setColor tints
    /// every entry.
    /// </summary>
    private List<Material> carBodyShell = new List<Material>(6);
    public List<Transform> wheel_points = new List<Transform>(4);
    private Transform carBody;
    private List<Transform> camPoints = new List<Transform>(8);
    private List<UILabel> mLicenseplates = new List<UILabel>(2);
    private Transform carSpoilerTram;//尾翼挂载点
    /// <summary>
    /// Materials of direct children of car/carbody/car whose names start with "c_"; setCubeMap
    /// writes _Cube into each, and getCubeMap reads it from the first.
    /// </summary>
    private List<Material> carCubemap = new List<Material>();
	/// <summary>
	/// Order matters: the shell caches and offset are built first, and OnInit runs last so a
	/// subclass sees everything already cached.
	/// </summary>
	void Awake()
    {
        mTram = transform;
        mTram.localEulerAngles = Vector3.zero;
		initCarBodyShell ();
        CarOrigion = mTram.Find("car/carbody/car/origin");
        offset = -CarOrigion.localPosition;
        NGUITools.SetLayer(this.gameObject,LayerMask.NameToLayer("Car"));
        initCameraPoint();
        initLicenseplate();
        OnInit();
    }

    void OnDestroy()
    {
        // Stops any pending wheel, spoiler or paint load so none of them instantiates onto this
        // car after destruction.
        StopAllCoroutines();
    }

    /// <summary>
    /// find and cache the car body components when awake
    /// </summary>
	void initCarBodyShell()
	{
        //car body
		carBody = mTram.FindChild("car/carbody/car/c_shell");
		if(carBody){
			// Reading renderer.material gives this renderer its own material instance, so tinting
			// it leaves the shared asset unchanged.
			carBodyShell.Add(carBody.renderer.material);
		}
		//Spoiler
		carSpoilerTram = mTram.FindChild("car/carbody/car/point_weiyi");
        //wheels
        Transform[] carWheels = mTram.FindChild("car/wheels").GetComponentsInChildren<Transform>();
        // GetComponentsInChildren returns the root and all descendants, so "wheel" nodes at any
        // depth become mount points.
        foreach (Transform mt in carWheels)
        {
            if (mt.name == "shacheqian")
            {
                carBodyShell.Add(mt.renderer.material);
            }
            else if (mt.name == "wheel")
            {
                wheel_points.Add(mt);
            }
        }

        Transform carshell = mTram.FindChild("car/carbody/car");
        foreach (Transform cc in carshell)
        {
            // Enumerating a Transform visits only its direct children, so deeper "c_" objects are
            // not collected.
            if (cc.name.StartsWith("c_") && cc.renderer && cc.renderer.material)
            {
                if (Util.useLowShader)
                {
                    cc.renderer.material.shader = Shader.Find("Diffuse");
                }
                else
                {
                    cc.renderer.material.shader = Shader.Find(cc.renderer.material.shader.name);
                }
                carCubemap.Add(cc.renderer.material);
            }
        }

        //close the lights;
        carshell = mTram.FindChild("car/carbody");
        Light[] carlights = carshell.GetComponentsInChildren<Light>();
        foreach (Light li in carlights)
        {
            // The car lights start inactive; setLightEnable also searches inactive objects and
            // activates or deactivates them.
            li.gameObject.SetActive(false);
        }
	}
    /// <summary>
    /// find the point that look at the car from different angle
    /// </summary>
	void initCameraPoint()
	{
        // cam_race serves as a presence check; without it camPoints stays empty and getCameraPoint
        // has no entries to index.
        Transform pRoot = mTram.Find("car/Camera/cam_race");
        if (pRoot == null)
            return;
		// The order of these Add calls sets the index that getCameraPoint reaches through
		// (int)CarPoint, so the enum values must follow this order.
		camPoints.Add(pRoot);
        camPoints.Add(mTram.Find("car/Camera/cam_main"));
        camPoints.Add(mTram.Find("car/Camera/cam_engine"));
        camPoints.Add(mTram.Find("car/Camera/cam_spoiler"));
        camPoints.Add(mTram.Find("car/Camera/cam_weight"));
        camPoints.Add(mTram.Find("car/Camera/cam_wheel"));
        camPoints.Add(mTram.Find("car/Camera/cam_nitrous"));
        camPoints.Add(mTram.Find("car/Camera/cam_licenseplate"));
        for(int i = 0;i<camPoints.Count;i++)
        {
            // Translate with one argument moves in each point's own local space, lowering every
            // anchor by Util.CarYOffset.
            camPoints[i].Translate(-Util.CarYOffset);
        }
	}
    /// <summary>
    /// find the app tranform, and instantiate  label fronm prefab
    /// </summary>
    void initLicenseplate()
    {
        Transform root = mTram.Find("car/carbody/car");
        if (!root)
        {
            return;
        }

        foreach (Transform mt in root)
        {
            if (mt.name == "Licenseplate")
            {
                // One label prefab is created per direct child named "Licenseplate", oriented flat
                // on the plate, and its first child's UILabel is kept for setLicenseplate.
                GameObject go = Instantiate(Resources.Load("Prefab/UILabel")) as GameObject;
                go.transform.parent = mt;
                go.transform.localPosition = new Vector3(0, -0.001f, 0);
                go.transform.localEulerAngles = new Vector3(270, 180, 0);
                go.transform.localScale = new Vector3(0.12f, 0.12f, 1);
                UILabel lab = go.transform.GetChild(0).GetComponent<UILabel>();
                mLicenseplates.Add(lab);
            }
        }
    }
	/// <summary>
	/// Empty hook called at the end of Awake for subclasses.
	/// </summary>
	protected virtual void OnInit()
	{
		
	}
    /// <summary>
    /// 用于加载服务器端下发的车辆信息
    /// </summary>
    /// <param name="info"></param>
    public void setCarConfig(CRCarManager.CarInfo info)
    {
        setCarConfig(info.carData);
    }
    /// <summary>
    /// 用于加载服务器端下发的车辆信息
    /// </summary>
    /// <param name="carData"></param>
    public void setCarConfig(Msg.MsgCar carData)
    {
        //you must set the appearance use the funtion change car apperance
        carID = carData.Carsdb.Modelid;
        // Color is set before the spoiler so that a newly loaded spoiler picks up carColor.
        // changeWheels reads carID, which is assigned just above.
        setColor(carData.Equipt.Color);
        changeWheels((int)carData.Equipt.WheelType, carData.Equipt.Wheel);
        setPaint(carData.Equipt.Paster);
        setLicenseplate(carData.Equipt.Licenseplate);
        setSpoiler((int)carData.Equipt.SpoilerType);
    }
    /// <summary>
    /// 这个函数用来设置车辆的位置
    /// </summary>
    /// <param name="pos">站立的点</param>
    public void setPostion(Vector3 pos)
    {
        // The offset is scaled by the car's Y scale; with the origin at (0,0.5,0) and scale 2, the
        // car is placed at pos + (0,-1,0).
        mTram.position = pos + offset*mTram.localScale.y;    
    }

    public void setPostionOffset(Vector3 pos)
    {
        // Unlike setPostion, the offset is not scaled, and Util.CarYOffset is subtracted.
        mTram.position = pos + offset - Util.CarYOffset;
    }
    /// <summary>
    /// 这个函数用来设置车辆的位置，车辆会直接移到pos点处
    /// </summary>
    /// <param name="pos"></param>
    public void setPostion(Transform pos)
    {
        // The car is parented to pos for a moment so that the local offset and zero rotation are
        // measured relative to pos; unparenting keeps that world pose.
        mTram.parent = pos;        
        mTram.localPosition = offset;
        mTram.localEulerAngles = Vector3.zero;
        mTram.parent = null;
    }
    /// <summary>
    /// 用来设置车牌号
    /// </summary>
    /// <param name="name"></param>
    public void setLicenseplate(string name)
    {
        // Every cached plate label gets the same text, and carNum remembers it.
        foreach(UILabel _labbel in mLicenseplates)
        {
            _labbel.text = name;
        }
        carNum = name;
    }
	/// <summary>
	/// 用来设置摄像机的目标点
	/// </summary>
	/// <returns>The camera point .</returns>
	/// <param name="cp">Cp.</param>
	public Transform getCameraPoint(CarPoint cp){
		return camPoints[(int)cp];
	}
	/// <summary>
	/// 开启或关闭灯光
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void setLightEnable(bool flag)
	{
		// Passing true includes inactive objects, so the lights switched off in initCarBodyShell
		// are found here.
		Light[] lights = mTram.GetComponentsInChildren<Light> (true);
		foreach (Light li in lights) {
			li.gameObject.SetActive(flag);
			li.enabled = flag;
		}
	}
    public void setProjectorEnable(bool flag)
    {
        // Only the first Projector found under the car is toggled.
        Projector mr = mTram.GetComponentInChildren<Projector>();
        if(mr)
        {
            mr.enabled = flag;
        }
    }
    /// <summary>
    /// 为车辆穿上风衣，调用的是已有的风衣ID
    /// </summary>
    public void setSpoiler()
    {
        setSpoiler((int)carSpoiler);
    }
    /// <summary>
    /// 为车辆更换风衣
    /// </summary>
    /// <param name="spID">ID.</param>
    public void setSpoiler(int spID)
    {
        // Without a mount point nothing changes, not even carSpoiler.
        if(!carSpoilerTram)
        {
            return;
        }

        // An ID of 0 removes the spoiler and stores 0, so any later nonzero request counts as a
        // change.
        if(spID ==0)
        {
            carSpoiler = 0;
            removeWeiYi();
            return;
        }
        // The ID is clamped to 1..cfg_WeiYis.Count, so with 5 entries an ID of 9 becomes 5; a
        // request equal to the current spoiler returns before a download starts.
        spID = clampSpoilerID(spID);
        if (carSpoiler == spID)
            return;
        carSpoiler = spID;
        StartCoroutine(LoadWeiYi(carSpoiler));
    }
    private int clampSpoilerID(int id)
    {
        int max = CRConfigManager.cfg_WeiYis.Count;
        int min = 1;
        id = id > max ? max : id;
        id = id < min ? min : id;
        return id;
    }
	IEnumerator LoadWeiYi(int id){

        string name = CRConfigManager.cfg_WeiYis[(uint)id].model;
        WWWElement element = CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_WeiYi);
        while (!element.IsLoaded)
        {
            yield return 0;
        }
        // If carSpoiler changed while loading (a newer ID or 0), the loaded asset is not
        // instantiated.
        if (carSpoiler == id)
        {
            removeWeiYi();
            GameObject go = Instantiate(element.GetAsset()) as GameObject;
            go.transform.parent = carSpoilerTram;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = Vector3.zero;
            setSpoilerColor();
            // The new spoiler takes the cube map currently on the body materials.
            resetSpoilerCubemap(getCubeMap());
        }
        // The download element is released 0.1 seconds after use.
        yield return new WaitForSeconds(0.1f);
        CRDownLoadManager.RemoveWWWAsset(element);
	}

    private void removeWeiYi()
    {
        if (!carSpoilerTram)
        {
            return;
        }
        // The count is read once; Destroy is deferred until the end of the frame, so GetChild(i)
        // still indexes the original children during the loop.
        int childCount = carSpoilerTram.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = carSpoilerTram.GetChild(i);
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// 设置尾翼的颜色
    /// </summary>
    void setSpoilerColor()
    {
        if (!carSpoilerTram)
        {
            return;
        }
        if (carSpoilerTram.childCount == 0)
        {
            return;
        }
        Color col = Util.StrToColor(carColor);
        Renderer[] rens = carSpoilerTram.GetComponentsInChildren<Renderer>();
        foreach (Renderer re in rens)
        {
            Material mt = re.material;
            if (mt)
            {
                mt.SetColor("_Color", col);
            }
            // setColorData returns on a null material, so it is called without the check above.
            setColorData(mt,carColor);
        }
    }

    void resetSpoilerCubemap(Cubemap cm)
    {
        if (!carSpoilerTram)
        {
            return;
        }
        if (carSpoilerTram.childCount == 0)
        {
            return;
        }
        if (Util.useLowShader)
        {
            return;
        }
        Renderer[] rens = carSpoilerTram.GetComponentsInChildren<Renderer>();
        foreach (Renderer re in rens)
        {
            Material mt = re.material;
            mt.SetTexture("_Cube", cm);
            mt.shader = Shader.Find("RedDotGames/Car Paint Decal Without Reflection");
        }
    }

    /// <summary>
    /// 设置车的颜色，调用的服务器端的数据
    /// </summary>
    public void setColor()
    {
        // Reads the color stored for this car in the player's owned-car data, keyed by carID.
        string cStr = CRCarManager.ownCars[carID].carData.Equipt.Color;
        setColor(cStr);
    }

    public void setDefaultColor()
    {
        // Uses the car's default color from configuration.
        string cStr = CRConfigManager.cfg_Cars[carID].car_color;
        setColor(cStr);
    }

    /// <summary>
    /// 设置车的颜色
    /// </summary>
    /// <param name="cStr">颜色的字符串格式，形如ffff00ff</param>
    public void setColor(string cStr)
    {
        carColor = cStr;
        Color col = Util.StrToColor(cStr);
        foreach (Material mt in carBodyShell)
        {
            if (mt)
            {
                mt.SetColor("_Color", col);
            }
            // When the color string has a preset, setColorData overwrites the _Color set just
            // above with the preset's MainColor and fills in the other paint parameters.
            setColorData(mt, cStr);
        }
        setSpoilerColor();
    }

    void setColorData(Material m,string color)
    {
        // The lookup is case-insensitive: "FFFF00FF" and "ffff00ff" find the same preset.
        string lowColor = color.ToLower();

        if(!(m && CRConfigManager.cfg_carColorData.ContainsKey(lowColor)))
        {
            return;
        }
        CRConfigManager.CarColorData cd = CRConfigManager.cfg_carColorData[lowColor];
        Color MainColor = Util.StrToColor(cd.MainColor);
        Color SpecColor = Util.StrToColor(cd.SpecColor);
        Color paintColor2 = Util.StrToColor(cd.PaintColor2);
        Color flakeLayerCol = Util.StrToColor(cd.FlakeLayerColor);
        m.SetColor("_Color", MainColor);
        m.SetColor("_SpecColor", SpecColor);
        m.SetFloat("_Shininess", cd.Shininess);
        m.SetFloat("_Gloss", cd.Gloss);
        m.SetFloat("_decalPower", cd.DecalPower);
        m.SetFloat("_Reflection", cd.Reflection);
        m.SetFloat("_FrezPow", cd.FrezPow);
        m.SetFloat("_FrezFalloff", cd.FrezFalloff);
        m.SetFloat("_FlakeScale", cd.FlakeScale);
        m.SetFloat("_FlakePower", cd.FlakePower);
        m.SetFloat("_InterFlakePower", cd.InterFlakePower);
        m.SetFloat("_OuterFlakePower", cd.OuterFlakePower);
        m.SetColor("_paintColor2", paintColor2);
        m.SetColor("_flakeLayerColor", flakeLayerCol);
    }


    public void setCubeMap(Cubemap cm)
    {
        // A null cube map, or the low-shader mode, leaves every material unchanged.
        if (cm && (!Util.useLowShader))
        {
            foreach (Material mt in carCubemap)
            {
                mt.SetTexture("_Cube", cm);
            }
            resetSpoilerCubemap(cm);
        }
    }

    public Cubemap getCubeMap()
    {
        if(carCubemap.Count>0)
        {
            // Returns the first collected material's _Cube texture, or null when no "c_" materials
            // were found.
            return (Cubemap)carCubemap[0].GetTexture("_Cube");
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    ///用来加载车辆的轮子组件  
    /// </summary>
    /// <param name="lv">改装等级</param>
	public	void changeWheels(uint lv){
        // Keeps the current wheel type and takes the size from the upgrade level; the overload
        // below keeps the current size and changes only the type.
        changeWheels((int)carWheelType, lv);
	}
    /// <summary>
    ///用来加载车辆的轮子组件 
    /// </summary>
    /// <param name="type">轮子的类型</param>
	public void changeWheels(int type){
        changeCarWheels(type, carWheelSize);
	}

    public void changeWheels(int type, uint lv)
    {
        // Looks up the modification entry for this car and level, then uses the wheel module's
        // md_other1 as the wheel size.
        CRConfigManager.CarChangeObj cc = CRConfigManager.cfg_CarChanges[carID][lv];
        //轮胎，轮毂 大小都是对应着 md_other1
        CRConfigManager.ModulesObj wheelSize = CRConfigManager.cfg_Modules[cc.cc_wheel];
        changeCarWheels(type, wheelSize.md_other1);
    }

    public void changeCarWheels(int type, int size)
    {
        type= clampWheelType(type);
        size=clampWheelSize(size);
        // Both values are compared after clamping, so a request that clamps to the current wheels
        // starts no load.
        if(type == carWheelType && size ==carWheelSize)
        {
            return;
        }
        carWheelType = type;
        carWheelSize = size;
        StartCoroutine(LoadWheels(carWheelType, carWheelSize));
       
    }
    private int clampWheelSize(int size)
    {
        size = size > MAX_Wheel_Size ? MAX_Wheel_Size : size;
        size = size < MIN_Wheel_Size ? MIN_Wheel_Size : size;
        return size;
    }
    private int clampWheelType(int type)
    {
        int max = CRConfigManager.cfg_Wheels.Count;
        int min = 1;
        type = type > max ? max : type;
        type = type < min ? min : type;
        return type;
    }

	IEnumerator LoadWheels(int type, int size){
        //the tyre have no id 
        string wName = CRConfigManager.cfg_Wheels[(uint)type].model;
        // The tyre asset is chosen by size alone, e.g. size 17 gives "tyre1_17".
        string tName = "tyre1_" + size;
        isWheelLoadOk = false;
        WWWElement wheel = CRDownLoadManager.GetWWWAsset(wName, DownLoadType.DT_Wheel);
        
        while(!wheel.IsLoaded)
        {
            yield return 0;
        }
        // The tyre download begins only after the wheel asset has loaded.
        WWWElement tyre = CRDownLoadManager.GetWWWAsset(tName, DownLoadType.DT_Tyre);
        while (!tyre.IsLoaded)
        {
            yield return 0;
        }
        // Loaded assets are applied only if no newer type or size was requested meanwhile.
        if (carWheelType == type && carWheelSize == size)
        {
            foreach (Transform w in wheel_points)
            {
                removeWheel(w);
                addWheel(w, wheel.GetAsset(), tyre.GetAsset());
            }
            
        }
		isWheelLoadOk = true;
	}

	private void addWheel(Transform point, Object wheel, Object tyre){

		// The tyre prefab is instantiated at the mount point, and the wheel asset is used as a
		// material on its "wheel_1" child.
		GameObject tyreGo = Instantiate (tyre)as GameObject;
		Transform tyreTram = tyreGo.transform;
		tyreTram.parent = point;
		tyreTram.localPosition = Vector3.zero;
		tyreTram.localEulerAngles = Vector3.zero;
		tyreTram.localScale = new Vector3 (1, 1, 1);


		// A fresh copy of the wheel material is assigned through sharedMaterial, so only this
		// tyre's renderer uses that copy.
		Material mt = Instantiate (wheel)as Material;
        Transform wheelmain = tyreTram.FindChild("wheel_1");
		if(wheelmain){
			wheelmain.renderer.sharedMaterial = mt;
		}
	}
	private void removeWheel(Transform point){
        if (!point)
        {
            return;
        }
		int count = point.childCount;
		for (int i = 0; i <count; i++) {
			Transform t = point.GetChild(i);
			Destroy(t.gameObject);
		}
	}
    /// <summary>
    /// 这个函数用来穿上ID对应的喷漆
    /// </summary>
    /// <param name="id">ID.</param>
	public void setPaint(uint id){
        // ID 0 clears the paint layer and resets carPaint, so any later nonzero request counts as
        // a change.
        if (id == 0)
        {
            carPaint = 0;
            changePaint(null);
            return;
        }
        if (carPaint == id)
        {
            return;
        }
        carPaint = id;
        string carName = CRConfigManager.cfg_Cars[carID].car_model;
        StartCoroutine(LoadPaint(carName, carPaint));
	}
	IEnumerator LoadPaint(string carName,uint id){
        // The asset name is the car's model name, an underscore and the paint ID; ID 3 gives
        // "<model>_3".
        string name = carName + "_" + id;
        WWWElement element = CRDownLoadManager.GetWWWAsset(name, DownLoadType.DT_Paint);
        while (!element.IsLoaded)
        {
            yield return 0;
        }
        // A paint requested after this one finishes loading first wins; this stale result is
        // dropped.
        if (carPaint == id)
        {
            changePaint(Instantiate(element.GetAsset())as Material);
        }
        yield return new WaitForSeconds(0.1f);
        CRDownLoadManager.RemoveWWWAsset(element);
	}

	private void changePaint(Material mat){
		if (!carBody) {
			return;
		}

		if (mat) {
			// The paint becomes a second material slot on the body, layered over the first;
			// removal rebuilds the array with only the base material.
			Material[] mts = new Material[2];
			mts [0] = carBody.renderer.material;
			mts [1] = mat;
			carBody.renderer.materials = mts;
		} else {
			Material[] mts = new Material[1];
			mts [0] = carBody.renderer.material;
			carBody.renderer.materials = mts;
		}
	}

	/// <summary>
	/// Steers by setting the local Y rotation of the direct children of car/wheels named
	/// Control_left or Control_right. Inside the loop, the local variable mTram hides the field of
	/// the same name.
	/// </summary>
	public void rotationFront(float angle){
		Transform tram = mTram.Find ("car/wheels");
		List<Transform> trams = new List<Transform> (2);
		List<Transform> trams2 = new List<Transform> (2);
		if(tram){
			foreach (Transform mTram in tram) {
				if(mTram.name == "Control_left"){
					trams.Add(mTram);
				}else if(mTram.name == "Control_right"){
					trams2.Add(mTram);
				}
			}
		}
		
		foreach (Transform tx in trams) {
			tx.localEulerAngles =new Vector3(0,angle,0);
		}
		
		foreach (Transform tx in trams2) {
			tx.localEulerAngles =new Vector3(0,angle,0);
		}
	}

}
