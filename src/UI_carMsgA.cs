/*
 * Single message box. ShowMsg fills its label with text, or with an entry from the word table by
 * index, and shows it. A click hides it unless the game is paused.
 */
using System;
using TableConfigSorter;
using UnityEngine;

public class UI_carMsgA : CRBaseUI
{
	public static UI_carMsgA instance;

	private UILabel labMsg;

	public override void OnStart()
	{
		this.labMsg = base.transform.Find("Msg/labMsg").GetComponent<UILabel>();
		UI_carMsgA.instance = this;
		this.Show(false);
	}

	public void ShowMsg(int index)
	{
		// Negative or out-of-range indices return without showing anything.
		if (index < 0 || index >= CRConfigManager.mWords.Count)
		{
			return;
		}
		this.ShowMsg(CRConfigManager.mWords[index]);
	}

	public void ShowMsg(string msg)
	{
		this.labMsg.text = msg;
		this.Show(true);
	}

	public void OnButtonClick(GameObject go)
	{
		// While Time.timeScale is zero, clicks leave the box open.
		if (Time.timeScale != 0f)
		{
			this.Show(false);
		}
	}
}
