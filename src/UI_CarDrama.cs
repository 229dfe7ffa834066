/*
 * Shows comic pages loaded from Resources as Image/pic/manhua_0 plus a page number, starting at
 * page 1. Each tap on the picture advances one page.
 */
using UnityEngine;

public class UI_carDrama : CRBaseUI 
{
    private UITexture showPic;
    private int nowPic = 1;

	public override void OnStart()
    {
        showPic = transform.Find("showPic").GetComponent<UITexture>();

		UIEventListener.Get(showPic.gameObject).onClick = OnPicClick;

        Show(true);
	}
	
	public override void Show(bool bshow)
	{
        base.Show(bshow);

        if (bshow)
        {
            SetPic();
        }
	}

    public void SetPic()
    {
        Texture2D pic = Resources.Load("Image/pic/manhua_0" + nowPic) as Texture2D;

        showPic.mainTexture = pic;
    }

    public void OnPicClick(GameObject go)
    {
        nowPic++;

        // A tap past page 7 hides the panel, opens UI_RoleChoose and limits guided clicks to that
        // UI.
        if (nowPic > 7)
        {
            Show(false);
            CRUIManager.instance.Show2DUI("UI_RoleChoose");
            CRGuideManger.canClickUI = "UI_RoleChoose";
            CRGuideManger.canClickControl = string.Empty;
        }
        else
        {
            SetPic();
        }
    }
}
