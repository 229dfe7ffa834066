/*
 * Notice whose confirm button opens the new car map and closes itself.
 */
using UnityEngine;

public class UI_NoticeL : CRBaseUI
{
    public override void OnStart()
    {

    }

    public void onButtonClick(GameObject go)
    {
        if (go.name == "btnYES1")
        {
            CRUIManager.instance.Show2DUI("UI_newCarMap");
            Show(false);
        }
    }
}
