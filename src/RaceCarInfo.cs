/*
 * Live race stats that CarControl writes from its CarRun: limits on attach, motion in each
 * updateCarInfo, and a count of nitro refills.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class RaceCarInfo 
{
	public ObscuredUInt carID;
	public ObscuredFloat speed;
	public ObscuredInt gear;
	public ObscuredInt max_gear;
	public ObscuredInt RPM;
	public ObscuredInt maxRPM;
	public ObscuredInt  useNO2;
	public ObscuredFloat moveDistance;
	public GearState currGearState;
	
	
}
