/*
 * Drives the main camera that follows the player's car. initCamera must run first to cache this
 * object's transform and Camera.main, and setTargetCar then takes the car's first child as the
 * look-at target and its cameraPoint as the camera anchor. Each LateUpdate puts the camera on the
 * anchor plus a small random shake scaled by speed, widens the field of view with speed, and turns
 * this object toward the focus point. setEffect and stopEffect start or clear a timed FOV offset
 * added on top.
 */
using UnityEngine;

public class Focus : MonoBehaviour {
	public float SmoothX = 0.2f;
	public float SmoothY = 1.0f;
	public float SmoothZ = 0.01f;
	
	public float y = 70f;
	public float z = -40f;
	
	Camera mainCamera;
	Transform mainCameraTransform;
	public CarRun playerCar;
	public Transform focusPoint;
	public Transform cameraPoint;
	private Vector3 initOffsetToPlayer;
	float effSpeed = 1.5f;
	
	bool isEffect;
	float effFOV_from;
	float effFOV_to;
	float effTime;
	float offset_FOV;
	
	float effVignetting_from;
	float effVignetting_to;
	float offset_Vignetting;
	
	Transform mTran;
	MotionBlur mMotionBlur;
	Vignetting mVignetting;
	Fisheye mFisheye;
	
	// Use this for initialization
	public void initCamera(string raceName)
	{
		mTran = transform;
		mainCamera = Camera.main;
		mainCameraTransform = mainCamera.transform;
		if(raceName == "race1")
		{
		}
	}
	
	public void setTargetCar(CarRun car)
	{
		this.playerCar = car;
		// The car is stored even when it has no cameraPoint, so LateUpdate still runs the effect
		// timer but returns before moving the camera.
		if(!playerCar || !playerCar.cameraPoint)
		{
			return;
		}
		focusPoint = car.transform.GetChild(0);
		cameraPoint = playerCar.cameraPoint;
	}
	
	public void updatePos()
	{
		if(mainCameraTransform && cameraPoint && focusPoint)
		{
			mainCameraTransform.position = cameraPoint.position;

			mTran.LookAt(focusPoint);
		}
	}
	
	public void setEffect(bool flag)
	{
		isEffect = true;
		effTime = 0;
		if(flag)
		{
		effFOV_to = 20;
		effFOV_from = 0;		
		effVignetting_to = 77;
		effVignetting_from = 0;
		}
		else
		{
		effFOV_to = 0;
		effFOV_from = 20;		
		effVignetting_to = 0;
		effVignetting_from = 77;
		}
	}
	
	public void stopEffect()
	{
		isEffect = false;
		offset_FOV = 0;
		offset_Vignetting = 0;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(!playerCar)
		{
			return;
		}
		if(isEffect)
		{
			// With effSpeed 1.5 the ramp lasts about 0.67 seconds. Mathf.Lerp clamps effTime above
			// 1, so the last frame lands on the target, and offset_FOV keeps that value until
			// stopEffect clears it.
			effTime += Time.deltaTime * effSpeed;
			offset_FOV = Mathf.Lerp(effFOV_from,effFOV_to,effTime);
			offset_Vignetting = Mathf.Lerp(effVignetting_from,effVignetting_to,effTime);
			if(effTime > 1)
			{
				isEffect = false;
			}
		}
		
		if(!cameraPoint)
		{
			return;
		}
		Vector3 initPos = cameraPoint.position;
		float nowspeed = playerCar.speed;
		float topspeed = playerCar.topSpeed;
		// Shake grows with (speed/700)^2 and shrinks by 1-(0.25*speed/top)^2. For example, speed
		// 350 and top 350 give 0.25 * 0.9375 ≈ 0.234, so the x offset spans about ±0.059; the
		// vertical roll spans -0.13 to 0.12 before scaling.
		Vector3 offset1 = new Vector3(
			(Random.value * 0.5f - 0.25f) * Mathf.Pow((nowspeed / 700f), 2) * (1 - Mathf.Pow((0.25f * nowspeed / topspeed), 2)),0,0);
		Vector3 offset2 = new Vector3(
			0, 
			(Random.value * 0.25f - 0.13f) * Mathf.Pow((nowspeed / 700f), 2) * (1 - Mathf.Pow((0.25f * nowspeed / topspeed), 2)),0);
		Vector3 velocity = Vector3.zero;
		mainCameraTransform.position = Vector3.SmoothDamp(initPos, initPos + offset1 + offset2, ref velocity, 0.01f);
		
		// For example, speed 350 and top 350 give 60 + 15 + 7.5 = 82.5 degrees, plus any effect
		// offset.
		mainCamera.fieldOfView = (60 + (nowspeed / topspeed) * 15 + (nowspeed / 700) * 15) + offset_FOV;
		
		mTran.LookAt(focusPoint);
	}
}
