/*
 * Pulses an object's uniform scale between from and to, taking time seconds each way, by reversing
 * flag at either end and clamping passTime within zero and time.
 */
using UnityEngine;

public class TweenScalePP : MonoBehaviour {
	private float passTime	= 0;
	private Transform mTransform;

	public float from= 1;
	public float to	= 1.2f;
	public float time= 0.3f;
	private float flag=1;

	void Start () {
		mTransform = transform;
	}

	void Update () {
		passTime += flag * Time.deltaTime;
		if(passTime > time){
			flag *= -1;
			passTime = time;
		}else if(passTime < 0){
			flag *= -1;
			passTime = 0;
		}
		float t = Mathf.Lerp( from, to, passTime/time);
		mTransform.localScale = new Vector3(t,t,t);
	}
}
