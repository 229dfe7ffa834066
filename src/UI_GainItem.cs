/*
 * Queues gained item IDs and shows each item's name as a short sliding notice, using five reusable
 * notice slots. AddItem starts the cycle, and Update then releases one queued item per second
 * through StartAnimation. For each item, the ObjMove coroutine tweens a slot toward endPos, then
 * hides it and puts it back at startPos. The panel hides itself when a notice finishes after the
 * queue has drained.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_GainItem : CRBaseUI {

	public static UI_GainItem instance;
	public struct oneMsg {
		public GameObject objMsg;
		public UILabel labMsg;
	}
	private oneMsg[] MsgBase = new oneMsg[5];
	List<uint> gainItems = new List<uint>();
	private Transform startPos;
	private Transform endPos;
	private bool isStart = false;
	private float moveTime = 2f;
	private float startTime;
	private int startIndex;

	public override void OnStart () {
		instance = this;
		for (int i = 0; i < 5; i++) {
			oneMsg mey = new oneMsg();
			mey.objMsg = transform.Find("objItem"+(i+1)).gameObject;
			mey.labMsg = mey.objMsg.transform.Find("Label").GetComponent<UILabel>();
			MsgBase[i] =  mey;
			MsgBase[i].objMsg.SetActive(false);
		}
		startPos = transform.Find("startPos");
		endPos = transform.Find("endPos");
	}

	public override void Show (bool bshow)
	{
		base.Show (bshow);
	}

	/// <summary>
	/// 添加物品显示
	/// </summary>
	/// <param name="itemID">Item I.</param>
	public void AddItem(uint itemID){
		gainItems.Add(itemID);
		// Only the first item of a burst starts the cycle. Later calls just enqueue, and Update
		// picks them up one per second.
		if(!isStart && gainItems.Count>0){
			Show(true);
			startTime = 0;
			startIndex = 0;
			isStart = true;
			StartAnimation();
		}
	}

	void Update(){
		if(isStart){
			startTime += Time.deltaTime;
			// Example: items A and B are added together. A shows at once in slot 0, B shows one
			// second later in slot 1, and on the next second the empty queue clears isStart.
			if(startTime>=1){
				startTime = 0f;
				if(gainItems.Count>0){
					StartAnimation();
				}else{
					isStart = false;
				}
			}
		}
	}

	public void StartAnimation(){
		MsgBase[startIndex].objMsg.SetActive(true);
		uint itemID = gainItems[0];
		MsgBase[startIndex].labMsg.text = CRConfigManager.cfg_item[itemID].name;
		// Remove drops the first matching ID, which is the one at index 0, so duplicate IDs are
		// each shown once.
		gainItems.Remove(itemID);
		// The coroutine runs up to its first yield immediately, so it reads the slot at startIndex
		// before the next line advances it (for example, 4 wraps to 0).
		StartCoroutine("ObjMove");
		startIndex = (startIndex + 1) % MsgBase.Length;
	}
	
	IEnumerator ObjMove(){
		GameObject winMove = MsgBase[startIndex].objMsg;
		iTween.MoveTo(winMove,endPos.position,moveTime);
		yield return new WaitForSeconds(1.0f);
		winMove.SetActive(false);
		winMove.transform.localPosition = startPos.localPosition;
		if(!isStart)
			Show(false);
	}
}
