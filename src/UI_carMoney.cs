/*
 * Currency panel that caches the gold, silver and money groups, their labels and two toggles on
 * start. The close button hides it, and OnCheckBox checks whichever toggle the clicked object's
 * name matches.
 */
using TableConfigSorter;
using UnityEngine;

public class UI_carMoney : CRBaseUI
{
	private GameObject objGold;

	private GameObject objSilver;

	private GameObject objMoney;

	private UILabel labgold;

	private UILabel labmoney;

	private UILabel labsilver;

	private UIToggle Money1;

	private UIToggle Money2;

	public override void OnStart()
	{
		this.objGold = base.transform.Find("objGold").gameObject;
		this.objSilver = base.transform.Find("objSilver").gameObject;
		this.objMoney = base.transform.Find("objMoney").gameObject;
		this.labgold = base.transform.Find("objGold/labgold").GetComponent<UILabel>();
		this.labmoney = base.transform.Find("objMoney/labmoney").GetComponent<UILabel>();
		this.labsilver = base.transform.Find("objSilver/labsilver").GetComponent<UILabel>();
		// Both toggles sit under "Panel", and OnCheckBox matches them by their object names Money1
		// and Money2.
		this.Money1 = base.transform.Find("Panel/Money1").GetComponent<UIToggle>();
		this.Money2 = base.transform.Find("Panel/Money2").GetComponent<UIToggle>();
	}

	public void OnButtonClick(GameObject go)
	{
		string name = go.name;
		if (name == "btnClose")
		{
			this.Show(false);
		}
	}

	/// <summary>
	/// OnCheckBox only sets the clicked toggle to checked and never unchecks the other one. Any
	/// other name is ignored.
	/// </summary>
	public void OnCheckBox(GameObject go)
	{
		if (go.name == "Money1")
		{
			this.Money1.isChecked = true;
		}
		else if (go.name == "Money2")
		{
			this.Money2.isChecked = true;
		}
	}

	public void ShowMoneyType()
	{
	}
}
