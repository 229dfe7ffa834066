/*
 * Runs a looping demo dial that rotates the needle between 110° and -110° with the mabiao02 lamp
 * sprites. timeScale rises about a quarter per second. When it passes 1 it resets, and sum is
 * incremented to reverse the sweep. On upward passes, the lamps light according to how close
 * timeScale is to best. Show and OnEnable restart the loop at the bottom of an upward pass.
 */
using UnityEngine;

public class UI_carDialShow6 : CRBaseUI {
    public static UI_carDialShow6 instance;
    private Transform Pointer;
    private UILabel labSpeed;
    private UISprite[] lightArr = new UISprite[4];
    private float minA = 110f;
    private float maxA = -110f;
    private int lightIndex;
    private float timeScale;
    private float best;
    private int sum;

    public override void OnStart() {
        instance = this;
        Init();
        // When timeScale equals best, the label reads 300 (400 × 0.75).
        best = 0.75f;
    }
    void Init() {
        Pointer = transform.FindChild("Speed/sprPoint");
        labSpeed = transform.FindChild("Speed/labspeed").GetComponent<UILabel>();
        for (int i = 0; i < 4; i++) {
            lightArr[i] = mTrans.FindChild("Speed/Deng/SprDeng" + (i + 1)).GetComponent<UISprite>();
            lightArr[i].spriteName = "ui_mabiao02_deng01";
        }
    }

    public override void Show(bool bshow) {
        base.Show(bshow);
        if (bshow) {
            timeScale = 0f;
            lightIndex = 0;
        }
    }

    void Light(int num) {
        // Lamps num through 3 turn off and lamps 0 through num-1 turn on.
        for (int i = 3; i >= num; i--) {
            lightArr[i].spriteName = "ui_mabiao02_deng01";
        }
        for (int i = 0; i < num; i++) {
            lightArr[i].spriteName = "ui_mabiao02_deng02";
        }
    }

    int GearTip() {
        float sub = Mathf.Abs(timeScale - best);

        // Example: timeScale 0.78 gives sub 0.03, which is not below 0.03, so it returns 3.
        if (sub < 0.03f) {
            return 4;
        }
        else if (sub < 0.05f) {
            return 3;
        }
        else if (sub < 0.09f) {
            return 2;
        }
        else if (sub < 0.15f) {
            return 1;
        }
        return 0;
    }

    void OnEnable() {
        timeScale = 0f;
        sum = 0;
    }

    void Update() {
        float num = 0;
        // timeScale can overshoot 1 by one frame's step before it wraps here.
        if (timeScale > 1f) {
            Debuger.Log("asdfasdfasdf");
            timeScale = 0;
            sum++;
        }
        if (sum % 2 == 0) {
            // Halfway through a pass the needle reads 0°.
            num = Mathf.Lerp(minA, maxA, timeScale);
        }
        else {
            num = Mathf.Lerp(maxA, minA, timeScale);
        }
        timeScale += Time.deltaTime / 4;
        Pointer.eulerAngles = new Vector3(0, 0, num);
        // Only upward passes recompute the lamps.
        if (sum % 2 == 0) {
            Light(GearTip());
            labSpeed.text = ((int)(400 * timeScale)).ToString();
        }
        else {
            labSpeed.text = ((int)(400 * (1 - timeScale))).ToString();
        }
    }
    public void OnButtonClick(GameObject go) {
        string goName = go.name;
    }
}
