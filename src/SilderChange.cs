/*
 * Draws a bar for a car point value out of Util.MAXCARPOINT, and when a second value is given,
 * overlays a green or red bar and a coloured label showing the gain or loss.
 */
using UnityEngine;

public class SilderChange : MonoBehaviour
{	
	public UISprite Background;
	public UISprite Foreground;
	UILabel labValue;
	
	float localPosX;		//本地大小X
	float localPosY;
	void Awake()
	{
		Background = transform.Find("Background").GetComponent<UISprite>();
		Foreground = transform.Find("Foreground").GetComponent<UISprite>();
		
		// The Foreground's design size is captured here, before any resize, and used as the
		// full-scale length for both bars.
		localPosX = Foreground.width;
		localPosY = Foreground.height;
		labValue = transform.Find("labValue").GetComponent<UILabel>();
	}
	//当前值
	public void ChangeSldValue(int nowV)
	{
		ChangeSldValue(nowV,0);
	}
	//上次值
	public void ChangeSldValue(int nowV, int changeV)
	{
		Debuger.Log("@@--->nowV=" + nowV + ",changeV--->" + changeV);
		// Width scales linearly: with a captured width of 200, nowV 2500 of 5000 gives 100 pixels.
		float f = ((float)nowV / Util.MAXCARPOINT * localPosX);
		Background.SetDimensions((int)f,(int)(localPosY));
		Background.color = new Color(0, 1, 1);
		if (changeV == 0 || changeV == nowV)
		{
			Foreground.gameObject.SetActive(false);
			labValue.text =  nowV + "";
		}
		else
		{
			Foreground.gameObject.SetActive(true);
			float c = ((float)changeV / Util.MAXCARPOINT * localPosX);
			Foreground.SetDimensions((int)c, (int)(localPosY));
			if (changeV>nowV)
			{
				Foreground.color = Color.green;
				Foreground.depth = 5;
				labValue.text = nowV + "[00FF00]+" + (changeV - nowV) + "[-]";
			}
			else
			{
				Foreground.color = Color.red;
				Foreground.depth = 8;
				labValue.text = nowV + "[FF0000]-" +(nowV - changeV) + "[-]"; 
			}
		}
	}
}
