/*
 * Caches the Lab_colorpage and Lab_tiezhipage labels when started and receives button clicks,
 * telling buttons apart by the clicked object's name.
 */
using TableConfigSorter;
using UnityEngine;

public class UI_carMeihua : CRBaseUI
{
	private UILabel Lab_colorpage;

	private UILabel Lab_tiezhipage;

	public override void OnStart()
	{
		// Each label sits under its own child group and is found by a path relative to this panel.
		this.Lab_colorpage = base.transform.Find("Color_meihua/Lab_colorpage").GetComponent<UILabel>();
		this.Lab_tiezhipage = base.transform.Find("Tiezhi_meihua/Lab_tiezhipage").GetComponent<UILabel>();
	}

	public void OnButtonClick(GameObject go)
	{
		string name = go.name;
		if (name == "back")
		{
		}
		if (name == "ColorPrev")
		{
		}
		if (name == "ColorNext")
		{
		}
		if (name == "TiezhiPrev")
		{
		}
		if (name == "TiezhiNext")
		{
		}
		if (name == "gobuy")
		{
		}
	}
}
