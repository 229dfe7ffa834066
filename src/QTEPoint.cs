using UnityEngine;

/// <summary>
/// Challenge point data; type 1 and 2 are graded differently by PlayerControl.
/// </summary>
public class QtePoint : MonoBehaviour {

	public int id;   //id
	public int type; //类型
	public int direction; //方向
	public float angle; //角度
	public float time; //完成所需要的秒数
	public float startTime;//开始需要的时间

}
