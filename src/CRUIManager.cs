/*
 * Registry and loader for 2D UI panels, keyed by class name. Start finds the 2D camera and the
 * "2DUI" root, preloads a fixed set of panels hidden, loads atlases and a font, and then sets
 * isLoadOk. ShowUI shows a registered panel, or instantiates its prefab from Resources, parents it
 * under the root, registers it and shows it a few frames later. Atlases are cached in mUIAtlas
 * under a persistent parent, and the sprite and button helpers wait until the named atlas is
 * present. HideAllUI saves the garage stack in uiStacks before hiding everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CRUIManager : MonoBehaviour
{
    public static CRUIManager instance;
    
	/// <summary>
	/// The key is the component's class name, so a panel's class name must match the prefab name
	/// passed to ShowUI for later lookups to find it.
	/// </summary>
	public static Dictionary<string, CRBaseUI> mUIScript = new Dictionary<string, CRBaseUI>();
	public static Dictionary<string, UIAtlas> mUIAtlas = new Dictionary<string, UIAtlas>();
	public static Dictionary<string, UIFont> mFonts = new Dictionary<string, UIFont>();

	private static UnityEngine.Camera Camera2D;
	
	public static int RewardType=0;
	public static uint RewardValue=0;

    public static bool isLoadOk = false;

    public static Transform root2DUI = null;

	/// <summary>
	/// Filled by HideAllUI with a copy of CRBaseUI's stack, in the same order.
	/// </summary>
	public static Stack<CRBaseUI> uiStacks = new Stack<CRBaseUI> ();

	public List<string> localUIs;//本地加载的Prefab

	public CRUIManager()
    {
    }
    
    private void Awake()
    {
        // A second instance logs an error but still takes over instance.
        if (instance != null)
            Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + this.gameObject);
        instance = this;
        Debuger.Log("CRSceneManager start");
    }
    
    private IEnumerator Start()
    {
        foreach (UnityEngine.Camera cam in UnityEngine.Camera.allCameras)
        {
            if (cam.name == "2D_UICamera")
            {
                Camera2D = cam;
            }
        }
        if (!Camera2D)
        {
            Debuger.LogError("can not find the Camera:2D_UICamera!");
        }
        Camera2D.GetComponent<UICamera>().tooltipDelay = 0.2f;
        GameObject[] objects = GameObject.FindGameObjectsWithTag("UIRoot");
        foreach (GameObject go in objects)
        {
            if (go.name == "2DUI")
                root2DUI = go.transform;
        }
        if (!root2DUI)
        {
            Debuger.LogError("can not find the GameObject:2DUI!");
        }
		// The loading bar goes to 1 here and to 100 one frame later, once everything below has
		// been queued.
		UI_carLoading.SetPro (1);
		// Each name is not registered yet, so each call starts DownLoadAndShowUI, which
		// instantiates the panel and leaves it hidden.
		Show2DUI ("UI_Notice",false);
		Show2DUI ("UI_carUILoading",false);
		Show2DUI ("UI_Guide2",false);
		Show2DUI ("UI_Guide4",false);
		Show2DUI ("UI_HintMsg",false);
		Show2DUI ("UI_FinishMsg",false);
		Show2DUI ("UI_GainItem",false);
		Show2DUI ("UI_carServerMsg",false);
		Show2DUI ("UI_carMsgAB",false);
		Show2DUI ("UI_carMsgA",false);
		Show2DUI ("UI_carChoose",false);
		LoadandSaveUIAtlas_local ("Atlas_Cursor");
		LoadAndSaveUIFont_local ();
		LoadAllUIAtlas ();
		yield return 0;		
		UI_carLoading.SetPro (100);
		isLoadOk = true;
    }
    
    private void RegisterGUI(CRBaseUI ui)
    {
        if (!ui)
        {
            return;
        }
        // A duplicate class name is rejected and the earlier entry is kept.
        if (mUIScript.ContainsKey(ui.GetType().Name))
        {
            Debuger.LogError("Already registered UI===" + GetType().Name);
            return;
        }
        mUIScript.Add(ui.GetType().Name, ui);
    }
    
    public void unRegisterGUI(string UIname)
    {
        if (mUIScript.ContainsKey(UIname))
        {
            if (mUIScript[UIname])
            {
                // After removal, a later ShowUI with this name instantiates the prefab again.
                Destroy(mUIScript[UIname].gameObject);
            }
            mUIScript.Remove(UIname);
        }
    }
    
    public void Show2DUI(string UIname)
    {
        ShowUI(UIname, false, true);
    }
    public void Show2DUI(string UIname, bool isShow)
    {
        ShowUI(UIname, false, isShow);
    }
    public void ShowUI(string UIname, bool is3D, bool isShow)
    {
        if (mUIScript.ContainsKey(UIname))
        {
            if (isShow)
            {
                mUIScript[UIname].Show(true);
            }
            else
            {
                mUIScript[UIname].Show(false);
            }
        }
        else
        {
            // Loading is asynchronous, so getUI can still return null just after this returns.
            StartCoroutine(DownLoadAndShowUI(UIname, is3D, isShow));
        }
    }
    
    public void HideUI(string UIname)
    {
        if (mUIScript.ContainsKey(UIname))
        {
            mUIScript[UIname].Show(false);
        }
    }
    
    
    
    private IEnumerator DownLoadAndShowUI(string UIname, bool is3D, bool isShow)
    {
        WWWElement element = null;
        // Replace changes every occurrence: "UI_carMain" gives "Atlas_carMain", and
        // "UI_carUILoading" gives "Atlas_carAtlasLoading".
        string atlasName = UIname.Replace("UI", "Atlas");
		if (!mUIAtlas.ContainsKey (atlasName)) {
			LoadandSaveUIAtlas_local(atlasName);
        }

		GameObject go = Instantiate (Resources.Load("UIPrefab/"+UIname,typeof(GameObject))) as GameObject;
		if(UIname == "UI_newCarMap"){
			for(int i = 1;i<10 ;i++){
				// i from 1 to 9 loads Atlas_SmallMap01 through Atlas_SmallMap09.
				LoadandSaveUIAtlas_local("Atlas_SmallMap0"+i);
			}
		}

        // Assigning parent keeps the world position, so the prefab's local position is saved and
        // restored afterwards.
        Vector3 pos = go.transform.localPosition;
        Transform tran = root2DUI;
        UnityEngine.Camera cam = Camera2D;
        go.name = UIname;
        go.transform.parent = tran;
        go.transform.localPosition = pos;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.layer = cam.gameObject.layer;
        CRBaseUI ui = go.GetComponent<CRBaseUI>();
        if (ui != null)
        {
            RegisterGUI(ui);
        }
		// Waits three frames before applying isShow.
		yield return 0;		
		yield return 0;		
		yield return 0;
        if (element!=null)
            CRDownLoadManager.RemoveWWWAsset(element);
        if (ui)
        {
            ui.Show(isShow);
        }
    }
    
    
    /// <summary>
    /// Synchronous version: instantiates and registers the panel but neither renames it nor shows
    /// it.
    /// </summary>
    public void DownLoadUI(string UIname, bool is3D, bool isShow)
    {
		GameObject obj;
        WWWElement element = null;

		obj = Instantiate (Resources.Load("UIPrefab/"+UIname,typeof(GameObject))) as GameObject;
        Vector3 pos = obj.transform.localPosition;
        Transform tran = root2DUI;
        Camera cam = Camera2D;
        obj.transform.parent = tran;
        obj.transform.localPosition = pos;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.layer = cam.gameObject.layer;
        
        CRBaseUI ui = obj.GetComponent<CRBaseUI>();
        if (ui != null)
        {
            RegisterGUI(ui);
        }
        if (element!=null)
            CRDownLoadManager.RemoveWWWAsset(element);
    }
	
	//图集在此管理
	Transform _AtlasParent;
	
	
	/// <summary>
	/// The holder is created on first use, and DontDestroy is added to it.
	/// </summary>
	public Transform AtlasParent
	{
		get
		{
			if(!_AtlasParent)
			{
				GameObject cur = new GameObject("aaUIAtlas");
				cur.AddComponent<DontDestroy>();
				_AtlasParent = cur.transform;
			}
			return _AtlasParent;
		}
	}
	
	private void LoadAllUIAtlas(){
		Object[] os = Resources.LoadAll("UIAtlas/AtlasTest/");
		for (int i=0; i<os.Length; i++) {
			GameObject go = Instantiate(os[i]) as GameObject;
			go.transform.parent = AtlasParent;
			UIAtlas tmp = go.GetComponent<UIAtlas>();
			if(tmp)
			{
				// Keyed by the trimmed asset name; an existing entry is overwritten.
				mUIAtlas[os[i].name.Trim()] = tmp;
			}
		}
	}

	private void LoadandSaveUIAtlas_local(string aName){
		// A missing resource is skipped with no error.
		Object obj = Resources.Load("UIAtlas/AtlasBase/"+aName);
		if (obj) {
			GameObject go = Instantiate(obj) as GameObject;
			go.transform.parent = AtlasParent;
			UIAtlas tmp = go.GetComponent<UIAtlas>();
			if(tmp)
			{
				mUIAtlas[aName] = tmp;
			}
		}
	}

	private void LoadAndSaveUIFont_local(){
		Object obj = Resources.Load("Font/FontBase/RankNum3");
		GameObject go = Instantiate(obj) as GameObject;
		UIFont font = go.GetComponent<UIFont> ();
		// Dictionary.Add throws on a duplicate key; in this class the only caller is Start.
		mFonts.Add("RankNum3",font);
	}

	private IEnumerator LoadandSaveUIAtlas(string aName,float min,float max)
	{
		
		WWWElement element = CRDownLoadManager.GetWWWAsset(aName, DownLoadType.DT_UI);
		
		// The loading panel shows download progress between min and max while the loop below polls
		// each frame.
		UI_carLoading.instance.showAssetPro (element, min, max);
		while (!element.IsLoaded)
		{
			yield return 0;
		}
		GameObject go = Instantiate(element.GetAsset()) as GameObject;
		go.transform.parent = AtlasParent;
		UIAtlas uia = go.GetComponent<UIAtlas>();
		if(uia)
		{
			mUIAtlas[aName] = uia;
		}
		yield return 0;		
	}
	private IEnumerator LoadUIAtlas(string aName)
	{		
		WWWElement element = CRDownLoadManager.GetWWWAsset(aName, DownLoadType.DT_UI);
		while (!element.IsLoaded)
		{
			yield return 0;
		}
		GameObject go = Instantiate(element.GetAsset()) as GameObject;
		go.transform.parent = AtlasParent;
		mUIAtlas[aName] = go.GetComponent<UIAtlas>();
		yield return 0;		
		yield return 0;
		// The downloaded element is released two frames after the atlas is instantiated.
		CRDownLoadManager.RemoveWWWAsset(element);
	}
	
	
	public void setSpriteIco(UISprite sprite, string atlasName, string spriteName)
	{
		setSpriteIco (sprite, atlasName, spriteName, true);
	}
	public void setSpriteIco(UISprite sprite, string atlasName, string spriteName,bool mk){
		StartCoroutine(donwLoadSetSpriteIco(sprite,atlasName,spriteName,mk));
	}
	
	private IEnumerator donwLoadSetSpriteIco(UISprite sprite, string atlasName, string spriteName,bool mk)
	{
		if(!mUIAtlas.ContainsKey(atlasName))
		{
			// A download starts only if the atlas is neither cached nor known to the download
			// manager; otherwise the loop below waits for another loader to add it.
			if(!CRDownLoadManager.isExistAsset(atlasName, DownLoadType.DT_UI)){
				yield return StartCoroutine(LoadUIAtlas(atlasName));
			}
		}	
		while(!mUIAtlas.ContainsKey(atlasName))
		{
			yield return 0;
		}
		sprite.atlas = mUIAtlas[atlasName];
		sprite.spriteName = spriteName;
		if (mk) {
			// mk moves the sprite to z = -0.5.
			sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, sprite.transform.localPosition.y, -0.5f);;
		}
	}
	//-------------按钮图片加载---
	public void setImageButtonIco(UIButton btn,string atlasName,string spriteName){
		setImageButtonIco (btn, atlasName, spriteName, true);
	}
	public void setImageButtonIco(UIButton btn,string atlasName,string spriteName,bool mk){
		StartCoroutine(donwLoadSetImageButtonIco(btn,atlasName,spriteName,mk));
	}
	
	private IEnumerator donwLoadSetImageButtonIco(UIButton btn,string atlasName,string spriteName,bool mk)
	{
		// With mk false the atlas is not waited for or set, and only the sprite names change.
		if (mk) {
			if(!mUIAtlas.ContainsKey(atlasName)){
				if(!CRDownLoadManager.isExistAsset(atlasName, DownLoadType.DT_UI)){
					yield return StartCoroutine(LoadUIAtlas(atlasName));
				}
			}
			while(!mUIAtlas.ContainsKey(atlasName))
			{
				yield return 0;
			}
			yield return 0;
			btn.transform.Find("Background").GetComponent<UISprite>().atlas = mUIAtlas[atlasName];
		}
		// Suffix convention: spriteName "btnOk" gives normal "btnOk_zc", with hover and pressed
		// both "btnOk_hg".
		btn.normalSprite = spriteName+"_zc";
		btn.hoverSprite = spriteName+"_hg";
		btn.pressedSprite = spriteName+"_hg";
		btn.transform.Find("Background").GetComponent<UISprite>().spriteName = spriteName+"_zc";
		btn.transform.Find("Background").GetComponent<UISprite>().MakePixelPerfect();
	}
	
	//--------------隐藏所有UI
	public static void HideAllUI(){

		//ui3,回推的关闭
		if (CRSceneManager.currSceneType == CRSceneType.CST_Garage && CRBaseUI.GetStacks().Count > 0) {
			uiStacks.Clear ();
			int count = CRBaseUI.GetStacks ().Count;
			CRBaseUI[] uis = CRBaseUI.GetStacks().ToArray();
			for (int i = count - 1; i >= 0; i--) {
				uiStacks.Push (uis [i]);
			}
		}
		// Clearing first means the pops made by Show(false) below find the stack empty and restore
		// nothing.
		CRBaseUI.clearStack ();

		foreach (string UIname in mUIScript.Keys) {
			// The server message panel stays as it is.
			if (UIname != "UI_carServerMsg") {
					mUIScript [UIname].Show (false); 
			}
		}
	}
	
	public static bool isInUIPanel()
    {
        bool isInUI = false;
        if (Camera2D != null && Input.touchCount > 0)
        {
            // Only the first touch is tested, against colliders on the "2DUI" layer within 500
            // units; there is no hit without a touch or a camera.
            int layerMask = 1 << LayerMask.NameToLayer("2DUI");
            Ray ray = Camera2D.ScreenPointToRay(Input.GetTouch(0).position);
            isInUI = Physics.Raycast(ray, 500.0f, layerMask);
        }
        return isInUI;
    }
    
    public static bool isUIExist(string UIname)
    {
        return mUIScript.ContainsKey(UIname);
    }
    
    public static bool isUIShow(string UIname)
    {
        if (isUIExist(UIname))
        {
            return mUIScript[UIname].isShow();
        }
        return false;
    }
    
    public static CRBaseUI getUI(string UIname)
    {
        if (isUIExist(UIname))
        {
            return mUIScript[UIname];
        }
        return null;
    }

	/// <summary>
	/// True if the map panel or any of UI_SmallMap1 to UI_SmallMap9 is shown.
	/// </summary>
	public bool isShowTaskUI(){
		if (isUIShow ("UI_newCarMap")) {
			return true;
		}else{
			for(int i = 1; i <=9; i++){
				if (isUIShow ("UI_SmallMap"+i)) {
					return true;
				}
			}
		}
		return false;
	}
	
	//关闭所有ui 打开主界面
	public void ShowMainUI(){
		
		// Stack entries are hidden with HideUI, which leaves the stack itself intact.
		CRBaseUI.hideAllInStack();
		Show2DUI ("UI_carMain");
	}
}
