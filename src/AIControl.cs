/*
 * Drives a computer-run car by itself, with aiLevel setting how well it plays. Each Tick runs
 * control, which sets the throttle and calls AutoShift and AutoUseN2O, then advances the car and
 * refreshes its N2O and race info. Shift quality comes from a grade that getNextGear rolls against
 * the cumulative thresholds setAILevel picks, and the car shifts only when the base class's
 * GearTip returns that grade. QTE and Drift set QTE results by level, and QTE stores the point
 * that Drift later checks.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AIControl : CarControl
{
    public CarRun player;
    public ObscuredInt aiLevel = 0;            //1-10

    float passTime;         //计时

    /// <summary>
    /// Minimum seconds between upshifts, measured with passTime.
    /// </summary>
    float gearUp_CD = 0.1f;

    GearState nextGear;

    /// <summary>
    /// Stays -1 until this car's moveDistance first passes the race end distance, so getFinishTime
    /// returns -1 while it has not finished.
    /// </summary>
    float endTime = -1;     //玩家到达终点时间

    #region AI参数
    /// <summary>
    /// Cumulative thresholds out of 100 read by getNextGear; these defaults equal the level 1 set.
    /// </summary>
    int p_bad = 50;
	int p_well = 90;
	int p_good = 100;
	int p_excellent = 100;
    #endregion

    public override void Tick()
    {
        if (mCar)
        {
            // Throttle and shift decisions are made before mCar.Tick, so they act on this frame's
            // step.
            control();
            mCar.Tick();

            updateN2OPower();
            updateCarInfo();

            if (endTime < 0 && mCarInfo.moveDistance > CRSceneRace.instance.EndDistance)
            {
                endTime = CRSceneRace.instance.GameTime;
            }
        }
    }

    public void setAILevel(int level)
    {
        // Clamped to 1..10, so out-of-range input takes the nearest end level and one branch below
        // always runs.
        aiLevel = level;
        aiLevel = Mathf.Max(1, aiLevel);
        aiLevel = Mathf.Min(10, aiLevel);
        #region AI_NEW
        if (aiLevel == 1) {
			p_bad = 50;
			p_well = 90;
			p_good = 100;
			p_excellent = 100;
        }
		else if (aiLevel==2) {
			p_bad = 20;
			p_well = 70;
			p_good = 95;
			p_excellent = 100;
        }
		else if (aiLevel==3) {
			p_bad = 5;
			p_well = 50;
			p_good = 90;
			p_excellent = 100;
        }
		else if (aiLevel == 4) {
			p_bad = 2;
			p_well = 20;
			p_good = 70;
			p_excellent = 95;
        }
		else if (aiLevel == 5) {
			p_bad = 0;
			p_well = 5;
			p_good = 30;
			p_excellent = 90;
        }
		else if (aiLevel == 6) {
			p_bad = 0;
			p_well = 2;
			p_good = 20;
			p_excellent = 70;
        }
		else if (aiLevel == 7) {
			p_bad = 0;
			p_well = 0;
			p_good = 5;
			p_excellent = 30;
        }
		else if (aiLevel == 8) {
			p_bad = 0;
			p_well = 0;
			p_good = 2;
			p_excellent = 10;
        }
		else if (aiLevel == 9) {
			p_bad = 0;
			p_well = 0;
			p_good = 0;
			p_excellent = 2;
        }
		else if (aiLevel == 10) {
			p_bad = 0;
			p_well = 0;
			p_good = 0;
			p_excellent = 0;
        }

        #endregion

        // Rerolls the pending grade so the new thresholds apply to the very next shift.
        nextGear = getNextGear();
    }

    public override void StartGame()
    {
        base.StartGame();

        // Each race starts with a fresh grade and a cleared shift timer.
        nextGear = getNextGear();
        passTime = 0;
    }

    protected override void AutoShift()
    {
        passTime += Time.deltaTime;
        // No shifting past the top gear or before the race has begun.
        if (mCar.gear < mCar.maxGear && isStartGame)
        {
            if (passTime > gearUp_CD)
            {
                // The car holds its gear until GearTip returns the rolled grade, so a GS_Bad roll
                // makes it wait for a bad shift.
                if (nextGear == GearTip())
                {
                    mCar.GearUp();
                    // N2O gain follows the shift grade; each upshift then rolls a new grade and
                    // restarts the 0.1 s wait.
                    addN2oPower(nextGear);
                    nextGear = getNextGear();
                    passTime = 0;
                }
            }
        }
    }

    GearState getNextGear()
    {
        // seed runs 1..100 and the first threshold it falls below picks the grade. Level 3 (5, 50,
        // 90, 100): 1-4 Bad, 5-49 Well, 50-89 Good, 90-99 Excellent, 100 Perfect. At level 1
        // p_good and p_excellent are both 100, so Excellent never comes; at level 10 every roll is
        // Perfect.
        int seed = Random.Range(0, 100) + 1;
        GearState next;
        if (seed < p_bad)
        {
            next = GearState.GS_Bad;
        }
        else if (seed < p_well)
        {
            next = GearState.GS_Well;
        }
        else if (seed < p_good)
        {
            next = GearState.GS_Good;
        }
        else if (seed < p_excellent)
        {
            next = GearState.GS_Excellent;
        }
        else
        {
            next = GearState.GS_Perfect;
        }
        return next;
    }

    void control()
    {
        // In neutral the throttle revs while GearTip differs from the rolled grade and is cut once
        // they match.
        if (mCar.gear == 0)
        {
            if (nextGear != GearTip())
            {
                mCar.powerOn = true;
            }
            else
            {
                mCar.powerOn = false;
            }
        }
        else
        {
            if (isStartGame)
            {
                mCar.powerOn = true;
            }
        }
         
        AutoShift();
        AutoUseN2O();
    }

    void AutoUseN2O()
    {
        float n2oRatio = (float)N2OPower / (float)N2OPowerMax;

        // Fires only when the tank is over 95% full, and counts a use only when StartN2O accepts
        // it.
        if (n2oRatio > 0.95f)
        {
            if (StartN2O())
            {
                mCarInfo.useNO2++;
            }
        }
    }

    public override void QTE(int id)
    {
        qtePoint = CRSceneAsset.instance.getQTEPoint(id);
        // Only levels 8-10 gain anything from a QTE point; lower levels leave mCar.qte unchanged.
        if (qtePoint.type == 1)
        {
            if (aiLevel >7)
            {
                addN2oPower(GearState.GS_Perfect);
                mCar.qte = qteGood;
            }
        }
        if (qtePoint.type == 2)
        {
            if (aiLevel > 7)
            {
                mCar.qte = qteGood;
            }
        }
    }

    public override void Drift(bool flag)
    {
        if (flag)
        {
            // Levels 8-10 drift at Perfect and 6-7 at Excellent, both rotating the car; 3-5 get
            // Good and 1-2 Bad without rotation.
            if (aiLevel > 7)
            {
                setQteEffect(4);
                carRotation();
            }
            else if (aiLevel > 5)
            {
                setQteEffect(3);
                carRotation();
            }
            else if (aiLevel > 2)
            {
                setQteEffect(2);
            }
            else
            {
                setQteEffect(1);
            }
            // Reads the point stored by the last QTE call, so a type 2 point lets the drift add
            // N2O until release.
            if (qtePoint.type == 2)
            {
                isAddN2O = true;
            }
        }
        else
        {
            carEndRotation();
            isAddN2O = false;
        }
    }

    void setQteEffect(int r)
    {
        if (r == 1)
        {
            mCar.qte = qteBad;
        }
        else if (r == 2)
        {
            mCar.qte = qteGood;
        }
        else if (r == 3)
        {
            mCar.qte = qteExcellent;
        }
        else if (r == 4)
        {
            mCar.qte = qtePerfect;
        }
    }

    public override float getFinishTime()
    {
        return endTime;
    }

    public virtual void parseInfo(string info)
    {

    }
}
