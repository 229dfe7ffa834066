/*
 * Scrolls a renderer's main texture offset along X, Y or both each frame; T_None leaves it
 * unchanged.
 */
using UnityEngine;

public class UVFlat : MonoBehaviour {	
	public enum Dir{
		T_None,
		T_X,
		T_Y,
		T_XY,
	}
	public Dir myDir = Dir.T_None;
	public float speed = 10;
	float nowFlat = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed 10 adds 0.1 per second, so the offset passes 1 and resets to 0 about every ten
		// seconds; a negative speed runs toward -1 instead.
		nowFlat += Time.deltaTime * speed * 0.01f;
		if(nowFlat > 1f)
		{
			nowFlat = 0;
		}
		if(nowFlat < -1f)
		{
			nowFlat = 0;
		}
		if(myDir == Dir.T_X){
			gameObject.renderer.material.mainTextureOffset = new Vector2(nowFlat,0);
		}
		if(myDir == Dir.T_Y){
			gameObject.renderer.material.mainTextureOffset = new Vector2(0,nowFlat);
		}
		if(myDir == Dir.T_XY){
			gameObject.renderer.material.mainTextureOffset = new Vector2(nowFlat,nowFlat);
		}
	}
}
