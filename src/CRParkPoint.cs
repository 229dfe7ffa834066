/*
 * Turns a floor object into a hoverable parking slot: hovering outside UI panels shows a shared
 * highlight and, if a car is parked there, a tooltip for parkIndex after a short delay.
 */
using UnityEngine;

public class CRParkPoint : MonoBehaviour
{
    float mTooltipTime;

    public int parkIndex;

    public CRCar mCar;

	private bool useTooltip = true;
	
	private float mTooltipDelay = 0.2f;

    /// <summary>
    /// One highlight shared by all park points, created on first use and moved between them.
    /// </summary>
    private static Transform ShowParticle;

    void Start()
    {
        tag = "CarPark";
        gameObject.layer = LayerMask.NameToLayer("Floor");
    }

    void OnMouseEnter()
    {
        if (!CRUIManager.isInUIPanel())
        {
            showSelect(true);
            if (mCar)
            {
                // Arms the tooltip 0.2 s ahead; 0 means disarmed, and ShowToolTip resets it, so
                // the tip opens once per hover.
                mTooltipTime = Time.realtimeSinceStartup + mTooltipDelay;
            }
        }
    }

    void OnMouseExit()
    {
        showSelect(false);
        ShowToolTip(false);
    }

    void OnMouseOver()
    {
        if (useTooltip)
        {
            if (mTooltipTime != 0 && mTooltipTime < Time.realtimeSinceStartup)
            {
                ShowToolTip(true);
            }
        }
    }

    void showSelect(bool flag) {
        if (!ShowParticle) {
            GameObject go = Instantiate(Resources.Load("Prefab/landlight")) as GameObject;
            ShowParticle = go.transform;
        }
        if (flag) {
            ShowParticle.parent = transform;
            ShowParticle.localPosition = new Vector3(0,0.3f,0);
            ShowParticle.localEulerAngles = new Vector3(0,0,0);
            ShowParticle.localScale = new Vector3(1.5f,1,2.8f);
        } else {
            ShowParticle.parent = null;
            // Hidden by moving it far off-screen rather than deactivating it.
            ShowParticle.position = new Vector3(-1500,-1500,0);
        }
    }

    void ShowToolTip(bool flag)
    {
        mTooltipTime = 0;
        if (!UI_ParkTip.instance)
        {
            return;
        }
        if (flag)
        {
            UI_ParkTip.instance.ShowInfo((uint)parkIndex);
        }
        else
        {
            UI_ParkTip.instance.Show(false);
        }
    }
}
