/*
 * Runs the same looping demo dial as the other dial-show panels, with best at 0.75 and the
 * mabiao03 lamp sprites. Update advances timeScale by about a quarter per second and flips
 * direction each time it passes 1. Upward passes drive the lamps through GearTip and Light.
 * ChangeLight is a separate timed sequence that lights the lamps one at a time. It shares
 * lightIndex, which Show(true) resets.
 */
using UnityEngine;

public class UI_carDialShow2 : CRBaseUI {
    public static UI_carDialShow2 instance;
    private Transform Pointer;
    private UILabel labSpeed;
    private UISprite[] lightArr = new UISprite[4];
    private float minA = 110;
    private float maxA = -110;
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
    void Update() {
        float num = 0;
        if (timeScale > 1f) {
            Debuger.Log("asdfasdfasdf");
            timeScale = 0;
            sum++;
        }
        if (sum % 2 == 0) {
            // With angles 110 and -110, the needle points straight up (0°) halfway through a pass.
            num = Mathf.Lerp(minA, maxA, timeScale);
        }
        else {
            num = Mathf.Lerp(maxA, minA, timeScale);
        }
        timeScale += Time.deltaTime / 4;
        Pointer.eulerAngles = new Vector3(0, 0, num);
        if (sum % 2 == 0) {
            Light(GearTip());
            labSpeed.text = ((int)(400 * timeScale)).ToString();
        }
        else {
            labSpeed.text = ((int)(400 * (1 - timeScale))).ToString();
        }
    }
    void Init() {
        Pointer = transform.FindChild("Speed/sprPoint");
        labSpeed = transform.FindChild("Speed/labspeed").GetComponent<UILabel>();
        for (int i = 0; i < 4; i++) {
            lightArr[i] = mTrans.FindChild("Speed/Deng/SprDeng" + (i + 1)).GetComponent<UISprite>();
            lightArr[i].spriteName = "ui_mabiao03_deng01";
        }
    }

    void OnEnable() {
        timeScale = 0;
        sum = 0;
    }

    public override void Show(bool bshow) {
        base.Show(bshow);
        if (bshow) {
            timeScale = 0;
            lightIndex = 0;
        }
    }

    void Light(int num) {
        for (int i = 3; i >= num; i--) {
            lightArr[i].spriteName = "ui_mabiao03_deng01";
        }
        for (int i = 0; i < num; i++) {
            lightArr[i].spriteName = "ui_mabiao03_deng02";
        }
    }

    int GearTip() {
        float sub = Mathf.Abs(timeScale - best);
        // Example with best 0.75: timeScale 0.77 gives sub 0.02, which returns 4; timeScale 0.65
        // gives sub 0.10, which returns 1.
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

    public void ChangeLight() {
        // Lights the lamp at lightIndex, then schedules itself again after 0.7 s through Unity's
        // Invoke until four lamps are lit. One call therefore lights all four lamps over about 2.1
        // s. lightIndex must be below 4 on entry, or lightArr is indexed past its end.
        lightArr[lightIndex].spriteName = "ui_mabiao00_deng02";
        lightIndex++;
        if (lightIndex < 4) {
            Invoke("ChangeLight", 0.7f);
        }
    }
    public void OnButtonClick(GameObject go) {
        string goName = go.name;
    }
}
