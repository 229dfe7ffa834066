/*
 * Notice whose confirm button returns to the main UI, opens car making, hides the car task UI,
 * then closes itself.
 */
using UnityEngine;

public class UI_NoticeM : CRBaseUI
{
    public override void OnStart()
    {

    }
    public void onButtonClick(GameObject go)
    {
        if (go.name == "btnYES1")
        {
            Debuger.Log("=====================================");
             CRUIManager.instance.ShowMainUI();
             CRUIManager.instance.Show2DUI("UI_carMake");
             CRUIManager.instance.Show2DUI("UI_carTask", false);
            Show(false);
        }
    }
}
