/*
 * Runs a looping demo dial. It shows progress by filling a sprite instead of rotating a needle:
 * fillAmount runs from 0 to 1 on upward passes and back down on odd passes. timeScale takes about
 * four seconds per pass. sum decides the direction and whether the lamps update. On upward passes,
 * GearTip turns the distance from best into a lamp count of 0 to 4 for Light.
 */
using UnityEngine;

public class UI_carDialShow4 : CRBaseUI {
    public static UI_carDialShow4 instance;
    private UISprite Pointer;
    private UILabel labSpeed;
    private UISprite[] lightArr = new UISprite[4];
    /// <summary>
    /// minA is left at its default of 0, so each upward pass fills the pointer sprite from empty to
    /// full.
    /// </summary>
    private float minA;
    private float maxA = 1f;
    private int lightIndex;
    private float timeScale;
    private float best;
    private int sum;

    public override void OnStart() {
        instance = this;
        Init();
        // When timeScale equals best, the label reads 332 (400 × 0.832 = 332.8, truncated).
        best = 0.832f;
    }

    void Init() {
        Pointer = transform.FindChild("Speed/sprPoint").GetComponent<UISprite>();
        labSpeed = transform.FindChild("Speed/labspeed").GetComponent<UILabel>();
        for (int i = 0; i < 4; i++) {
            lightArr[i] = mTrans.FindChild("Speed/Deng/SprDeng" + (i + 1)).GetComponent<UISprite>();
            lightArr[i].spriteName = "ui_mabiao01_dengda1";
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
        // With num 2, lamps 3 and 2 turn off and lamps 0 and 1 turn on.
        for (int i = 3; i >= num; i--) {
            lightArr[i].spriteName = "ui_mabiao01_dengda1";
        }
        for (int i = 0; i < num; i++) {
            lightArr[i].spriteName = "ui_mabiao01_dengda2";
        }
    }

    int GearTip() {
        float sub = Mathf.Abs(timeScale - best);

        // Example: timeScale 0.80 gives sub 0.032, which is not below 0.03 but is below 0.05, so
        // it returns 3.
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
            // A fill of 0 to 1 maps directly to UISprite.fillAmount, so the value needs no
            // rescaling.
            num = Mathf.Lerp(minA, maxA, timeScale);
        }
        else {
            num = Mathf.Lerp(maxA, minA, timeScale);
        }
        timeScale += Time.deltaTime / 4f;
        Pointer.fillAmount = num;
        if (sum % 2 == 0) {
            // Only upward passes update the lamps.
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
