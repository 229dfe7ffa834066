/*
 * Base class for NGUI panels. Awake caches the transform and the UI camera, runs the subclass's
 * OnStart, then hides the panel, so every panel starts hidden. Show changes visibility, and only
 * when it actually changes does setStack update shared static state by groupID. Groups 1 and 2
 * allow one visible panel each, group 5 hides or restores the whole stack, and other groups above
 * 2 push on show and pop on hide. OnBtnClick advances the guide when the clicked panel and control
 * match what CRGuideManger expects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class CRBaseUI : MonoBehaviour
{
	public static CRBaseUI GroupUI_0 = null;
	public static CRBaseUI GroupUI_1 = null;
	public static CRBaseUI GroupUI_2 = null;
	public static CRBaseUI GroupUI_3 = null;
	/// <summary>
	/// Shared by all panels; only panels with a groupID above 2, other than 5, are pushed or popped
	/// here.
	/// </summary>
	private static Stack<CRBaseUI> ui_stack = new Stack<CRBaseUI>();
	
	
	public Transform mTrans;
	private bool _bshow = true;
	
	private Vector3 showPos;
	private Vector3 hidePos;
	
	public string guideCtrolName = string.Empty;
	public bool isGuide = false;//是否为新手指引
	//各个UICamera 不一样 暂时只能从CRBaseUI取其它的UI坐标转换。
	public UICamera mCamerra;
	public int groupID = 0;
	//************************************函数************************************//
	
	
	
	//初始化函数
	void Awake()
	{
		mTrans = transform;
		showPos = mTrans.localPosition;
		hidePos = new Vector3(0,-1000,-1000);
		mCamerra = NGUITools.FindCameraForLayer(gameObject.layer).GetComponent<UICamera>();
		OnStart();
		
		// HideUI rather than Show(false), so the panel starts hidden without touching the stack or
		// the group slots.
		HideUI();
	}

	public abstract void OnStart();

	public bool isShow()
	{
		return _bshow;
	}

	//切换显示/隐藏UI
	public void ToggleShow()
	{
		Show(!isShow());
	}

	public virtual void Show(bool bshow)
	{
		bool oldIsShow = isShow ();
		if (bshow) {
			ShowUI();
		}
		else {
			HideUI();
		}
		// Only a real change reaches the stack; for example, Show(false) on a panel that is
		// already hidden pops nothing.
		if(oldIsShow!=bshow)
		{
			setStack (this);
		}
	}


	public virtual void showGuide(){
		isGuide=false;
	}
	
	public virtual void preShow(){
	}

	//显示UI模块
	public void ShowUI()
	{
		preShow();
		setGroupUI ();
		_bshow = true;

		if (CRUIManager.mUIScript.ContainsKey ("UI_Guide2")) {
			if(CRGuideManger.guideType ==2 && CRGuideManger.canClickUI == GetType().Name)
			{
				UI_Guide2.instance.Show(true);
			}
		}
		
		NGUITools.SetActive(gameObject, true);
		showUpdate();
		if (UI_Guide2.instance && isGuide) {
			UI_Guide2.instance.Show (false);
			Debug.Log ("----------------------------------");
			isGuide=false;
		}
		showGuide ();
	}
	/// <summary>
	/// Starts from the parent, not go itself, and climbs until a name contains "UI_"; a button
	/// under UI_carMain/Panel/btn gives "UI_carMain", and reaching "2DUI" gives an empty string.
	/// </summary>
	public string GetUIName(GameObject go){
		string name = go.transform.parent.name;
		if(name.Contains("UI_")){
			return name;
		}
		else if(name == "2DUI"){
			return string.Empty;
		}
		return GetUIName(go.transform.parent.gameObject);
	}

	public void OnBtnClick(GameObject go){
		// A guide ID of 0 means no guide is active, so clicks are ignored.
		if (CRGuideManger.nowGuideID == 0) {
			return;}
				if (go != null) {
						string uiName = string.Empty;
						string controlName = string.Empty;
						uiName = GetUIName (go);
						controlName = go.name;
			// An empty control name means any click inside the expected panel advances the guide.
			if(CRGuideManger.canClickControl == string.Empty){
				if (CRGuideManger.canClickUI == uiName) {
					CRGuideManger.instance.NextGuide();
				}
			}else{
				if(CRGuideManger.canClickUI == uiName && CRGuideManger.canClickControl == controlName){
					CRGuideManger.instance.NextGuide();
				}
			}
				}
	}
	
	protected virtual void showUpdate()
	{
	}

	//隐藏UI模块
	private void HideUI()
	{
		if (UI_Guide2.instance && isGuide) {
			UI_Guide2.instance.Show (false);
			Debug.Log ("----------------------------------");
			isGuide=false;
		}
		_bshow = false;

		NGUITools.SetActive(gameObject, false);
		Screen.showCursor = true;
	}
	public void HideAfterTime(float time)
	{
		// Negative delays are clamped to zero.
		if (time < 0)
						time = 0;
		StartCoroutine (WaitTime (time));
	}

	IEnumerator WaitTime(float time){	
		yield return new WaitForSeconds(time);
		// Calls HideUI directly, bypassing Show, so the stack and group slots are not updated.
		HideUI ();
	}
	//设置UI组
	private void setGroupUI()
	{
		// The previous holder is hidden through Show(false); for group 1 or 2 its setStack only
		// refreshes the map-task panel.
		if (groupID == 1 && GroupUI_1 != this) {
			if(GroupUI_1 != null){
				GroupUI_1.Show (false);
			}
			GroupUI_1 = this;
		}
		if (groupID == 2 && GroupUI_2 != this) {
			if(GroupUI_2 != null){
				GroupUI_2.Show (false);
			}
			GroupUI_2 = this;
		}
	}

	public virtual void handleMsg(int key){
	}

 
	private static void setStack(CRBaseUI ui){
		// Any group above 2 also hides the current group-1 panel after its stack update.
		if (ui.groupID > 2) {
			if(ui.groupID ==5){
				if(ui.isShow()){
					hideAllInStack();
				}else{
					showAllInStack ();
				}
			}else{
				if(ui.isShow()){
					stackPush(ui);
				}else{
					stackPop();
				}
			}

			if(GroupUI_1 != null){
				GroupUI_1.Show (false);
			}
		}
		
		//更新小地图的任务数量
		if (CRUIManager.instance && CRUIManager.instance.isShowTaskUI ()) {
			CRUIManager.instance.Show2DUI("UI_MapTask",true);
		} else {
			CRUIManager.instance.Show2DUI("UI_MapTask",false);
		}
	}
	private static void stackPush(CRBaseUI ui){
		
		//回推后如果有显示小地图则隐藏
		if (ui_stack.Count > 0) {
			// The previous top is hidden with HideUI when its groupID is 4, so it stays in the
			// stack and reappears when the stack is popped.
			CRBaseUI preUI = ui_stack.Peek ();
			if(preUI.groupID ==4){
				preUI.HideUI ();
			}
		}
		ui_stack.Push (ui);
	}
	
	private static void stackPop(){
		if (ui_stack.Count == 0) {
			return;
		}
		// Discards the top entry whatever it is, then re-shows the new top through ShowUI, which
		// leaves the stack unchanged.
		ui_stack.Pop();
		if (ui_stack.Count > 0) {
			CRBaseUI ui=ui_stack.Peek();
			ui.ShowUI();
		}
	}
	
	
	public static void hideAllInStack(){
		foreach(CRBaseUI ui in ui_stack)
		{
			ui.HideUI ();
		}
	}
	
	private static void showAllInStack(){
		
		// Group-3 entries are re-shown first, then the top, so the top is shown last.
		foreach(CRBaseUI ui in ui_stack)
		{
			if(ui.groupID ==3){
				ui.ShowUI();
			}
		}
		
		if(ui_stack.Count >0){
			ui_stack.Peek().ShowUI();
		}
	}
	
	
	public static  int StackUICount(){
		return ui_stack.Count;
	}
	
	public static  void clearStack(){
		ui_stack.Clear();
	}
	
	public static Stack<CRBaseUI> GetStacks()
	{
		return ui_stack;
	}
}
