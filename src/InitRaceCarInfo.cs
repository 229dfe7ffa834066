/*
 * Settings handed to CarControl.initRaceCar: loadRaceCar uses carID to choose the model, sends the
 * appearance fields to initCar, passes the four points and part IDs to CarRun, and gives the nitro
 * fields and carDial to the controller.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class InitRaceCarInfo  
{
	public ObscuredUInt carID;
	public string carColor;
	public string carNum;
	public ObscuredInt carColorType;
	public ObscuredInt carWheelType;
	public ObscuredInt carWheelSize;
	public ObscuredUInt carPaint;
	public ObscuredInt carSpoiler;
	public ObscuredUInt carDial;
	public ObscuredUInt gearID;
	public ObscuredUInt engineID;
	public ObscuredUInt nitrousID;
	public ObscuredInt topSpeedPoint;
	public ObscuredInt acceleratePoint;
	public ObscuredInt giftPoint;
	public ObscuredInt controlPoint;
	
	public ObscuredBool canUseN2o;
	public ObscuredUInt N2oNum;
}
