/*
 * Queues completion messages for tasks, achievements and activities and plays them one at a time
 * as a label sliding from startPos to endPos. OnStart wires TaskFinish and AchieveFinish to
 * Messenger events. Each handler appends text to MsgList and calls MoveMsg only when nothing is
 * playing. isStart marks a message in flight. ReturnStart runs 2.5 s after each move, resets the
 * label, and then either plays the next queued message or hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_HintMsg : CRBaseUI {
	
	public static UI_HintMsg instance;
	private GameObject objMove;
	private UILabel labMsg;
	
	private Transform startPos;
	private Transform endPos;

	private List<string> MsgList = new List<string>();
	private bool isStart;
	
	public override void OnStart()
	{
		instance = this;
		objMove = transform.Find("objMove").gameObject;
		labMsg = transform.Find("objMove/labMsg").GetComponent<UILabel>();
		
		startPos = transform.Find("startPos");
		endPos = transform.Find("endPos");
		
		objMove.transform.localPosition = startPos.localPosition;
		
		Messenger.AddListener<uint>("TaskFinish", TaskFinish);
		Messenger.AddListener<uint>("AchieveFinish", AchieveFinish);
	}
	
	public override void Show(bool bshow){
		base.Show(bshow);
	}
	
	public void ShowMsg(string txt)
	{
		objMove.SetActive(true);
		labMsg.text = txt;
		Show(true);
	}
	
	public void ShowMsg(int index)
	{
		string txt = CRConfigManager.mWords[index];
		ShowMsg(txt);
	}
	
	public void MoveMsg()
	{
		string txt = MsgList[0];
		ShowMsg(txt);
		MsgList.Remove(txt);
		isStart = true;
		// The 2-second tween ends before the 2.5-second ReturnStart call, so the label reaches
		// endPos before it is moved back.
		iTween.MoveTo(objMove,endPos.position,2);
		Invoke("ReturnStart",2.5f);
	}
	
	public void ReturnStart()
	{		
		objMove.SetActive(false);
		objMove.transform.localPosition = startPos.localPosition;
		if(MsgList.Count > 0){
			MoveMsg();
		}else{
			isStart = false;
			Show(false);
		}
	}
	
	public void HideUI()
	{
		Show(false);
	}
	
	#region EventHand
	
	public void TaskFinish(uint tID)
	{
		Debuger.Log("###--------------->tid="+tID);
		if(CRConfigManager.cfg_allTask.ContainsKey(tID)){
			string txt = CRConfigManager.mWords[217]+":"+CRConfigManager.cfg_allTask[tID].taskName;
			MsgList.Add(txt);
			// While isStart is true, the new text waits in MsgList until ReturnStart picks it up.
			if(!isStart){
				MoveMsg();
			}
		}
	}
	
	public void AchieveFinish(uint aID)
	{
		if(CRConfigManager.mAchives.ContainsKey(aID)){
			string txt = CRConfigManager.mWords[218]+":"+CRConfigManager.mAchives[aID].aName;
			MsgList.Add(txt);
			if(!isStart){
				MoveMsg();
			}
		}
	}
	
	public void ActivityFinish(uint aID)
	{
		if(CRConfigManager.allActivity.ContainsKey(aID)){
			string txt = CRConfigManager.mWords[236]+":"+CRConfigManager.allActivity[aID].aName;
			MsgList.Add(txt);
			if(!isStart){
				MoveMsg();
			}
		}
	}

	#endregion	
	
}
