using UnityEngine;

/// <summary>
/// Finds the child car, retrying each frame until one appears.
/// </summary>
public class MuiscHandle : MonoBehaviour {

	float musicTime;

	CarRun car;
	// Use this for initialization
	void Start () {
		car = transform.GetComponentInChildren<CarRun>();

	
	}
	
	// Update is called once per frame
	void Update () {
		if(!car)
		{
			car = transform.GetComponentInChildren<CarRun>();
			return;
		}
	


	}
}
