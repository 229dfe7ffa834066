/*
 * Runs a looping demo dial. The needle turns between 86° and -85°, and timeScale climbs from 0 to
 * 1 in about four seconds. The pass counter sum alternates upward and downward sweeps of the
 * needle and the 0–400 label. On upward passes GearTip compares timeScale with best, and Light
 * lights that many of the four lamps. OnEnable and Show reset the cycle.
 */
using UnityEngine;

public class UI_carDialShow3 : CRBaseUI {
    public static UI_carDialShow3 instance;
    private Transform Pointer;
    private UILabel labSpeed;
    private UISprite[] lightArr = new UISprite[4];
    private float minA = 86;
    private float maxA = -85;
    private int lightIndex;
    private float timeScale;
    private float best;
    private int sum;

    public override void OnStart() {
        instance = this;
        Init();
        // When timeScale equals best, the label reads 309, because 400 × 0.77272725 ≈ 309.1 is
        // truncated.
        best = 0.77272725f;
    }

    void OnEnable() {
        timeScale = 0f;
        sum = 0;
    }

    void Init() {
        labSpeed = transform.FindChild("Speed/labspeed").GetComponent<UILabel>();
        Pointer = transform.FindChild("Speed/SprPoint");
        for (int i = 0; i < 4; i++) {
            lightArr[i] = mTrans.FindChild("Speed/Deng/SprDeng" + (i + 1)).GetComponent<UISprite>();
            lightArr[i].spriteName = "ui_mabiao00_deng_zc";
        }
    }

    public override void Show(bool bshow) {
        base.Show(bshow);
        if (bshow) {
            timeScale = 0;
            lightIndex = 0;
        }
    }

    void Update() {
        float num = 0;
        if (timeScale > 1f) {
            timeScale = 0;
            sum++;
        }
        if (sum % 2 == 0) {
            // Halfway through a pass the needle sits at 86 + (-171 × 0.5) = 0.5°.
            num = Mathf.Lerp(minA, maxA, timeScale);
        }
        else {
            num = Mathf.Lerp(maxA, minA, timeScale);
        }
        timeScale += Time.deltaTime / 4f;
        Pointer.eulerAngles = new Vector3(0, 0, num);
        if (sum % 2 == 0) {
            // Lamps update only while sweeping up; the downward pass leaves them as they were.
            Light(GearTip());
            labSpeed.text = ((int)(400f * timeScale)).ToString();
        }
        else {
            labSpeed.text = ((int)(400f * (1f - timeScale))).ToString();
        }
    }
    public void OnButtonClick(GameObject go) {
        string goName = go.name;
    }
    int GearTip() {
        float sub = Mathf.Abs(timeScale - best);
        // Example: timeScale 0.72 gives sub ≈ 0.053, which is not below 0.05, so it returns 2.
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
    void Light(int num) {
        // Lamps at index num and above turn off and those below num turn on, so num 0 leaves all
        // four off.
        for (int i = 3; i >= num; i--) {
            lightArr[i].spriteName = "ui_mabiao00_deng_zc";
        }
        for (int i = 0; i < num; i++) {
            lightArr[i].spriteName = "ui_mabiao00_deng_ax";
        }
    }
}
