/*
 * Notice whose confirm button closes UI_SmallMap1, opens the new car map, then closes itself.
 */
using UnityEngine;

public class UI_NoticeT : CRBaseUI
{
    public override void OnStart()
    {

    }

    public  void onButtonClick(GameObject go)
    {
        if (go.name == "btnYES1")
        {
            CRUIManager.instance.Show2DUI("UI_SmallMap1", false);
            CRUIManager.instance.Show2DUI("UI_newCarMap");
            Show(false);
        }
    }
}
