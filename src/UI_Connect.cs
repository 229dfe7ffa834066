/*
 * Reconnect dialog with two child panels, starting hidden; the YES button switches to panel 1 and
 * asks the network manager to reconnect.
 */
using UnityEngine;

public class UI_Connect : MonoBehaviour
{
	public static UI_Connect instance;

	public bool isShow;
	
	private GameObject objPanel1;
	private GameObject objPanel2;

	void Awake()
	{
		instance = this;

		objPanel1 = transform.Find ("Panel01").gameObject;
		objPanel2 = transform.Find ("Panel02").gameObject;
		Show (false);
	}

	public void Show(bool flag)
	{
		isShow = flag;
		if (isShow) {
			this.gameObject.SetActive(true);
		} else {
			this.gameObject.SetActive(false);
		}
	}

	public void ShowType(int ntype)
	{
		if (!isShow) {
			Show(true);
		}

		// Shows the dialog if hidden; type 1 shows Panel01, type 2 shows Panel02, and any other
		// value leaves both panels as they are.
		if(ntype == 1)
		{
			objPanel1.SetActive(true);
			objPanel2.SetActive(false);
		}
		else if(ntype == 2)
		{
			objPanel1.SetActive(false);
			objPanel2.SetActive(true);
		}
	}

	public void OnButtonClick(GameObject go)
	{
		if (go.name == "btnYES") {
			this.ShowType(1);
			NetworkMgr.instance.Reconnect();
		}
	}
}
