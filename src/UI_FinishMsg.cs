/*
 * Pop-up message that scales up from zero, settles back and hides itself. SetValue shows the panel
 * and scales to baseScale over time1. ObjAnimation then returns to scale 1 over time2 and hides
 * two seconds later.
 */
using UnityEngine;

public class UI_FinishMsg : CRBaseUI
{
	public static UI_FinishMsg instance;

	private GameObject objMove;
	private UILabel labMsg;
	
	public float baseScale = 1.1f;
	public float time1 = 0.4f;
	public float time2 = 0.2f;

	public override void OnStart () {
		instance = this;

		objMove = transform.Find ("objMove").gameObject;

		labMsg = objMove.transform.Find ("labMsg").GetComponent<UILabel> ();
		// Starts at zero scale, so nothing is visible until SetValue animates it.
		objMove.transform.localScale = new Vector3(0, 0, 0);
		
	}

	public override void Show (bool bshow) {
		base.Show (bshow);
	}


	public void SetValue(int index)
	{
		// The index looks up text in CRConfigManager.mWords.
		string sMsg = CRConfigManager.mWords[index];
		SetValue (sMsg);
	}

	//传值
	public void SetValue(string sMsg)
	{
		this.Show (true);

		labMsg.text = sMsg;
		
		iTween.ScaleTo(objMove, new Vector3(baseScale, baseScale, baseScale),time1);
		
		// With the defaults, the settle starts at 0.4 s and the hide comes 2 s later, at 2.4 s.
		Invoke("ObjAnimation",time1);
	}

	public void ObjAnimation()
	{
		iTween.ScaleTo(objMove, new Vector3(1, 1,1),time2);
		
		Invoke ("HideUI", 2);
	}

	/// <summary>
	/// Hides the base class's private HideUI; this version resets the scale and goes through Show,
	/// so stack and group state are updated.
	/// </summary>
	public void HideUI()
	{
		objMove.transform.localScale = new Vector3(0, 0, 0);
		this.Show (false);
	}
}
