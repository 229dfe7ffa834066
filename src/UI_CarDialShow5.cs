/*
 * Runs a looping demo dial that fills the pointer sprite between 0.1 and 0.9 instead of rotating
 * it. Update advances timeScale about a quarter per second, wraps it past 1, and counts passes in
 * sum. Even passes fill up and count the label up; odd passes reverse both. On upward passes,
 * GearTip measures the distance from best and Light lights that many lamps.
 */
using UnityEngine;

public class UI_carDialShow5 : CRBaseUI {
    public static UI_carDialShow5 instance;
    private UISprite Pointer;
    private UILabel labSpeed;
    private UISprite[] lightArr = new UISprite[4];
    /// <summary>
    /// The fill never drops below 0.1 or exceeds 0.9. Halfway through a pass the fill is 0.5.
    /// </summary>
    private float minA = 0.1f;
    private float maxA = 0.9f;
    private int lightIndex;
    private float timeScale;
    private float best;
    private int sum;

    public override void OnStart() {
        instance = this;
        Init();
        // When timeScale equals best, the label reads 274 (400 × 0.685).
        best = 0.685f;
    }

    void Init() {
        Pointer = transform.FindChild("Speed/SprPointer").GetComponent<UISprite>();
        labSpeed = transform.FindChild("Speed/labspeed").GetComponent<UILabel>();
        for (int i = 0; i < 4; i++) {
            lightArr[i] = mTrans.FindChild("Speed/Deng/SprDeng" + (i + 1)).GetComponent<UISprite>();
            // Light uses a different pair of sprite names from the one set here. Update calls
            // Light on the first frame because sum starts at 0, so this sprite shows only until
            // then.
            lightArr[i].spriteName = "ui_mabiao05_deng01";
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
        for (int i = 3; i >= num; i--) {
            lightArr[i].spriteName = "ui_mabiao05_dengdai_01";
        }
        for (int i = 0; i < num; i++) {
            lightArr[i].spriteName = "ui_mabiao05_dengdai_02";
        }
    }

    int GearTip() {
        float sub = Mathf.Abs(timeScale - best);

        // Example: timeScale 0.60 gives sub 0.085, which is below 0.09, so it returns 2.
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

    void Update() {
        float num = 0;
        if (timeScale > 1f) {
            Debuger.Log("asdfasdfasdf");
            timeScale = 0f;
            sum++;
        }
        if (sum % 2 == 0) {
            // The label below counts 0 to 400 in step with this upward fill.
            num = Mathf.Lerp(minA, maxA, timeScale);
        }
        else {
            num = Mathf.Lerp(maxA, minA, timeScale);
        }
        timeScale += Time.deltaTime / 4f;
        Pointer.fillAmount = num;
        if (sum % 2 == 0) {
            Light(GearTip());
            labSpeed.text = ((int)(400f * timeScale)).ToString();
        }
        else {
            labSpeed.text = ((int)(400f * (1f - timeScale))).ToString();
        }
    }

    void OnEnable() {
        timeScale = 0f;
        sum = 0;
    }

    public void OnButtonClick(GameObject go) {
        string goName = go.name;
    }

}
