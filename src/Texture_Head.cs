/*
 * Loads a remote image into an NGUI texture when its URL is set, creating an unlit transparent
 * material if none exists, then scales the widget to a fixed size.
 */
using UnityEngine;
using System.Collections;

public class Texture_Head : UITexture {
	string _headUrl;
	public string headUrl
	{
		set {
			if(_headUrl!=value && value != string.Empty){
				StartCoroutine(downloadico(value));
				_headUrl = value;
			}
		}
	}
	public float index = 40;
	public static class typeIndex
	{
		public const float rankIndex = 40;
	}
	IEnumerator downloadico(string url){
		var www = new WWW(url);
		yield return www;
		var tex = www.texture;
		if(tex != null){
			if(material == null){
				var shader = Shader.Find("Unlit/Transparent Colored");
				material = new Material(shader);
			}	
			material.mainTexture = tex;
			MakePixelPerfect();
		}
		www.Dispose();
	}
	public override void MakePixelPerfect() {
		// Size comes from index, not the texture's pixels, so any image shows index by index.
		Texture tex = mainTexture;
		if (tex != null)
		{
			Vector3 scale = cachedTransform.localScale;
			scale.x = index;
			scale.y = index;
			scale.z = 1f;
			cachedTransform.localScale = scale;
		}
	}
}
