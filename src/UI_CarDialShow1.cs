/*
 * Animates a demo dial that loops forever. Update moves timeScale from 0 to 1 over about four
 * seconds. sum counts the finished passes: on even passes the needle and the label sweep up, and
 * on odd passes they sweep back down. On upward passes, GearTip scores how near timeScale is to
 * best, and Light turns on that many of the four lamps. Show and OnEnable restart the cycle.
 */
using UnityEngine;

public class UI_carDialShow1 : CRBaseUI {
    public static UI_carDialShow1 instance;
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
        // When timeScale equals best, the label reads 281, because 400 × 0.70454544 ≈ 281.8 is
        // truncated.
        best = 0.70454544f;
    }

    void Init() {
        Pointer = transform.FindChild("Speed/sprPoint");
        labSpeed = transform.FindChild("Speed/labspeed").GetComponent<UILabel>();
        for (int i = 0; i < 4; i++) {
            lightArr[i] = mTrans.FindChild("Speed/Deng/SprDeng" + (i + 1)).GetComponent<UISprite>();
            lightArr[i].spriteName = "ui_mabiao00_deng01";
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
        // Lamps from index num up to 3 get the off sprite and lamps below num get the on sprite.
        // With num 4 the first loop never runs, so all four lamps are lit.
        for (int i = 3; i >= num; i--) {
            lightArr[i].spriteName = "ui_mabiao00_deng01";
        }
        for (int i = 0; i < num; i++) {
            lightArr[i].spriteName = "ui_mabiao00_deng02";
        }
    }

    int GearTip() {
        float sub = Mathf.Abs(timeScale - best);

        // Example: timeScale 0.68 gives sub ≈ 0.025, which returns 4; timeScale 0.60 gives sub ≈
        // 0.105, which returns 1.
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
        if (timeScale > 1f) {
            timeScale = 0f;
            sum++;
        }
        if (sum % 2 == 0) {
            // The needle uses timeScale from before this frame's increment, but the label uses it
            // after. Mathf.Lerp clamps t to the range 0 to 1.
            num = Mathf.Lerp(minA, maxA, timeScale);
        }
        else {
            num = Mathf.Lerp(maxA, minA, timeScale);
        }
        timeScale += Time.deltaTime / 4f;
        Pointer.eulerAngles = new Vector3(0, 0, num);
        // Lamps are recomputed only on upward passes, so on a downward pass they keep the last
        // pattern.
        if (sum % 2 == 0) {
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
}
