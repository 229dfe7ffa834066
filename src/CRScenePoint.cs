using UnityEngine;

/// <summary>
/// CRScenePoint.cs
/// ui2D的镜头目标点
/// </summary>
public class CRScenePoint : MonoBehaviour {
	//用于查找对应panel
	public int index = 1;
	
	void Awake() {
		// Unity reports an error if this tag is missing from the project's tag list.
		gameObject.tag = "ScenePoint";
	}
}
