/*
 * Scene singleton that holds the start points and animation clips and, in Start, indexes every
 * QtePoint among its children by id so that cars can look them up through getQTEPoint.
 */
using UnityEngine;
using System.Collections.Generic;
public class CRSceneAsset:MonoBehaviour
{
	
	public Transform PlayerStartPoint;
	public Transform AIStartPoint;
	
	public AnimationClip playerAniClip;
	public AnimationClip aiAniClip;
	
	public static CRSceneAsset instance;
	 public Dictionary<int,QtePoint> qPoints;
	
	void Awake()
	{
		// A second instance logs an error but still replaces the first, so the newest one to wake
		// is the one kept.
		if(instance != null)
		{
			Debug.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
		}
		instance = this;
	}
	
	void Start()
	{
		QtePoint[] qps = transform.GetComponentsInChildren<QtePoint>();
		qPoints = new Dictionary<int,QtePoint>(qps.Length);
		foreach(QtePoint qp in qps)
		{
			// Children that share an id overwrite each other, so the last one found wins.
			qPoints[qp.id] = qp;
		}
	}
	
	public QtePoint getQTEPoint(int id)
	{
		if(qPoints.ContainsKey(id))
		{
			return qPoints[id];
		}
		
		Debug.LogError("can not find the qtePoint:" + id);
		return null;
	}
	
}
