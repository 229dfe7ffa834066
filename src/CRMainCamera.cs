/*
 * Orbits the camera around mTarget each LateUpdate, placing it mDistance back along the rotation
 * set by the static angles y and x. Callers zoom through setWheel, set angles through setAngle or
 * SetXandY, and start a timed glide with moveToPoint, which UpdataMoveMode runs on a repeating
 * Invoke and mirrors into CRSceneGarage.
 */
using UnityEngine;

public class CRMainCamera : MonoBehaviour
{
    public GameObject root;
	/// <summary>
	/// Static, so all instances share one orbit angle; Awake seeds them from the start pose.
	/// </summary>
	public static float x, y;
	private float wheel;
	//用于天空盒跟随
	public bool isMoveButtonDown;
	public bool isOneTouchMove;

    public Transform mCameraPos;
    public Transform mTarget;
	public Transform viewTarget;
    //动态平滑用的
    private float currTimePass; //当前时间
    private float formDis, toDis;
    private Vector3 formEA, toEA;
    public float speed = 3.0f;
    public float rotateSpeed = 3.0f;

    public float mDistance = 3.9f;
    
    public float xSpeed = 150.0f;
    public float ySpeed = 120.0f;
    public float wSpeed = 2f;

    public float disMinLimit = 3.5f;
    public float disMaxLimit = 7.0f;
    public static float yMinLimit = 5f;
    public static float yMaxLimit = 60f;
    public float moveTime = 2.0f;
    void Awake ()
	{
		mCameraPos = GetComponent<Camera>().transform;
        mCameraPos.position = new Vector3(-5.2f, 3.73f, 2.88f);
        mCameraPos.eulerAngles = new Vector3(16.57f, 204.6377f, 0f);
		Vector3 angles = mCameraPos.eulerAngles;

		x = angles.y;
		y = angles.x;
	}

	void LateUpdate ()
	{
        if (mTarget) {
            OrbitLook();
        }
	}
	
    void OrbitLook ()
    {
        CameraPublicMove();
    }

    public void CameraPublicMove()
    {
        if (wheel != 0)
        {
            // Wheel input is used once: distance moves by wheel × wSpeed within the limits, e.g.
            // 3.9 + 0.5 × 2 = 4.9, then wheel is zeroed.
            mDistance += wheel * wSpeed;
            mDistance = Mathf.Clamp(mDistance, disMinLimit, disMaxLimit);
        }
        wheel = 0f;
        Quaternion rotation = Quaternion.Euler(y, x, 0f);
        // The camera sits mDistance along the rotated -Z axis, so it always faces the target.
        Vector3 position = rotation * new Vector3(0.0f, 0.0f, -mDistance) + mTarget.position;
        mCameraPos.rotation = rotation;
        mCameraPos.position = position;
    }

	public static void  SetXandY (float inx,float iny)
	{
		x = inx;
		y = iny;
	}

    public void SetTarget(Transform tr)
    {
        mTarget = tr;
    }

	public void setWheel (float value)
	{
		wheel = value;
	}
	
    public void setAngle(Vector3 eAngle)
    {
        x = eAngle.y;
        y = eAngle.x;
    }


    public void setMaxDistance(float dis)
    {
        // A maximum below the minimum is ignored so the clamp range stays valid; mDistance is not
        // re-clamped here.
        if (dis < disMinLimit) {
            return;
        }
        disMaxLimit = dis;
    }

    public void setDistance(float dis)
    {
        mDistance = Mathf.Clamp(dis, disMinLimit, disMaxLimit);
    }

    public void moveToPoint(Transform point) {
        if (point && mTarget) {
            float dis = (point.position - mTarget.position).magnitude;
            moveToPoint(dis, point.eulerAngles);
        }
    }

    public void moveToPoint(float dis,Vector3 eulerAngles) {
        if (mTarget == null) {
            return;
        }
        formEA = mCameraPos.eulerAngles;
        toEA = eulerAngles;
        formDis = mDistance;
        toDis = dis;
        currTimePass = 0;
        if (IsInvoking()) {
            CancelInvoke();
        }
        // Any running glide is cancelled first, so a new call restarts from the current pose.
        InvokeRepeating("UpdataMoveMode",0,0.001f);
    }

    private void UpdataMoveMode()
    {
        currTimePass += Time.deltaTime;
        // Progress is elapsed / moveTime, e.g. 1 s of 2 is halfway; both lerps clamp past 1, and
        // the repeat stops once time exceeds moveTime.
        float tspeed = currTimePass / moveTime;
        mDistance = Mathf.Lerp(formDis, toDis, tspeed);
        Vector3 ea = new Vector3(Mathf.LerpAngle(formEA.x, toEA.x, tspeed), Mathf.LerpAngle(formEA.y, toEA.y, tspeed), Mathf.LerpAngle(formEA.z, toEA.z, tspeed));
        y = ea.x;
        x = ea.y;
        // Each glide step also pushes the angles to CRSceneGarage.instance.
        CRSceneGarage.instance.SetXandY(x, y);
        if (currTimePass > moveTime)
        {
            CancelInvoke();
        }
    }
}
