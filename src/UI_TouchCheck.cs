/*
 * Forwards drag input to the garage scene while a press on this UI is held. OnPressUI and
 * OnReleaseUI toggle isSceneMove, and on each frame the flag is set Update passes Move input to
 * the garage or new-car handler, chosen by the scene state.
 */
using UnityEngine;

public class UI_TouchCheck : CRBaseUI
{
    public static UI_TouchCheck instance;
    public bool isSceneMove;

    public override void OnStart()
    {
        instance = this;
    }

    public override void Show(bool bshow)
    {
        if(bshow)
        {
            // Clearing the flag on show means a press left from before the panel was hidden cannot
            // keep moving the scene.
            isSceneMove = false;
        }

        base.Show(bshow);
    }

    public void OnPressUI()
    {
        isSceneMove = true;
    }

    public void OnReleaseUI()
    {
        isSceneMove = false;
    }

    void Update()
    {
        if (isSceneMove)
        {
            // Only these two scene states react, and only to Move input; any other state or input
            // type leaves the scene untouched even while the flag is set.
            if (CRSceneGarage.instance.currState == SceneState.SS_Garage)
            {
                switch (CRInputManager.CRInput.GetInputType())
                {
                    case InputType.Move:
                        CRSceneGarage.instance.ExecuteInputOnGarage();
                        break;
                }
            }
            else if (CRSceneGarage.instance.currState == SceneState.SS_ShowNewCar)
            {
                switch (CRInputManager.CRInput.GetInputType())
                {
                    case InputType.Move:
                        CRSceneGarage.instance.ExecuteInputNewCar();
                        break;
                }
            }
        }
    }
}
