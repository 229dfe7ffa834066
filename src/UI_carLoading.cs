/*
 * Loading overlay reached through the static instance. SetPro, or a coroutine that tracks a
 * download, updates a percentage label and shows the overlay on first use. Each time it is shown,
 * a random tip from Config/WordsLoalding is picked. Awake must run before any static call because
 * they all go through instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//  Purpose: 加载界面
public class UI_carLoading : MonoBehaviour
{	
	public static UI_carLoading instance;

	public static List<string> mWords=new List<string>();

	private static bool isAutoShow = false;
	private UILabel labPro;
	private UILabel labInfo;
	private bool isShow = false;
	//加载界面图片用的图集
	public static UIAtlas loadAtlas ;

	//==============================================
	//******************加载信息********************//
	void Awake()
	{
		instance = this;
		LoadWords();
		labPro = transform.Find("LoadingIco/labPro").GetComponent<UILabel>();
		labInfo = transform.Find("LoadingIco/labInfo").GetComponent<UILabel>();
		loadAtlas = transform.Find("LoadingIco/SprNeiquan").GetComponent<UISprite>().atlas;
		SetLoadingPro(0f);
		Show(false);
	}
	
	public static void SetPro(float pro)
	{
		isAutoShow = false;
		SetLoadingPro(pro);
	}
    /// <summary>
    /// The integer overload takes whole percent, 0 to 100, and scales it to a fraction.
    /// </summary>
    public static void SetPro(int pro)
    {
        isAutoShow = false;
        SetLoadingPro(pro * 0.01f);
    }

	private static void SetLoadingPro(float pro)
	{
		if (!instance.isShow) {
			instance.Show(true);
		}
		
		// Progress is a 0..1 fraction truncated to whole percent: 0.456 shows 45%.
		instance.labPro.text = (int)(pro*100) + "%";
		if(pro>1)
		{
			Debuger.LogWarning("#######"+pro);
		}
	}
	
	//设置加载提示信息，每次都随机
	public static void SetMsg()
	{
	
		//随机大于0，因为id从1开始数，有些为空
		System.Random ran = new System.Random ();
		// Next's upper bound is exclusive, so picks run from 1 to Count-1.
		int index = ran.Next (1, mWords.Count);
		instance.labInfo.text =mWords[index];
	}
	
	public void showAssetPro(WWWElement e,float min,float max)
	{
		// Only one tracker runs at a time; a later SetPro clears isAutoShow, which ends the loop
		// on its next frame.
		isAutoShow = true;
		StopAllCoroutines ();
		StartCoroutine (showPro(e,min,max));
	}
	
	private IEnumerator showPro(WWWElement e,float min,float max)
	{
		while(isAutoShow && e != null && e.isValid())
		{
			// Maps download progress into the min..max slice: min 0.2, max 0.6 and progress 0.5
			// give 0.4.
			SetLoadingPro(min + e.DownLoadProgress * (max - min));
			yield return 0;
		}
	}
	
	public  void Show(bool flag){
		NGUITools.SetActive (gameObject, flag);
		isShow = flag;
		if (!isShow) {
			StopAllCoroutines ();
			isAutoShow = false;
		} else {
			SetMsg(); 
		}
	}
	
	//加载提示信息
	private void LoadWords()
	{
		Object words = Resources.Load("Config/WordsLoalding");
		string textConnect = ((TextAsset)words).text;
		List<string[]> LodWordsReal = ToolCSV.ReadTXT(textConnect);
		foreach(string [] s in LodWordsReal){
			// Column 1 of each row is the tip text.
			mWords.Add(s[1]);
		}
	} 
}
