/*
 * Tests QTE result odds and a power ramp. Start draws rolls from 1 to 100 and buckets them against
 * cumulative thresholds bad, good and excellent, with anything higher counted as perfect. test1
 * tallies num rolls, and test2 logs eight single results. Update eases powerTrun toward 1 only
 * while passTime is below powerTrunNum.
 */
using UnityEngine;

public class MainLogic : MonoBehaviour {

    public int ailevel;
    public float powerTrun;
    public float passTime;
    public int bad = 50;
    public int good = 90;
    public int excellent = 100;
    /// <summary>
    /// The bucketing never reads this; perfect gets only rolls above excellent, so the default 100
    /// leaves it empty.
    /// </summary>
    public int perfect = 100;
    public int num = 100;
    public float powerTrunNum = 1f;

    // Use this for initialization
    void Start()
    {
        setAILevel(ailevel);
        test1();
        test2();
    }

    void test1()
    {
        int[] tt = new int[4];
        for (int i = 0; i < num; ++i)
        {
            int r = random();
            // Thresholds are cumulative. Defaults give bad 1-50 (50%), good 51-90 (40%) and
            // excellent 91-100 (10%).
            if (r <= bad)
            {
                tt[0]++;
            }
            else if (r <= good)
            {
                tt[1]++;
            }
            else if (r <= excellent)
            {
                tt[2]++;
            }
            else
            {
                tt[3]++;
            }
        }
        Debuger.Log("bad=" + tt[0]);
        Debuger.Log("good=" + tt[1]);
        Debuger.Log("excellent=" + tt[2]);
        Debuger.Log("perfect=" + tt[3]);
    }

    // Update is called once per frame
    void Update()
    {
        passTime += Time.deltaTime;

        if (passTime < powerTrunNum)
        {
            // Using Time.deltaTime as t closes that fraction of the gap each frame, about 1.7% at
            // 60 fps. The value approaches 1 and freezes once passTime reaches powerTrunNum.
            powerTrun = Mathf.Lerp(powerTrun, 1, Time.deltaTime);
        }
    }

    void test2()
    {
        for (int i = 0; i < 8; ++i)
        {
            int r = random();
            if (r <= bad)
            {
                Debuger.Log("bad=");
            }
            else if (r <= good)
            {
                Debuger.Log("good=");
            }
            else if (r <= excellent)
            {
                Debuger.Log("excellent=");
            }
            else
            {
                Debuger.Log("perfect=");
            }
        }
    }

    void setAILevel(int level)
    {
        ailevel = level;
    }

    int random()
    {
        // The integer Random.Range excludes its upper bound, so this yields 1 to 100.
        return Random.Range(0, 100) + 1;
    }
}
