/*
 * Shows mText as a tooltip when val is true, else hides it; empty mText is filled from
 * mWords[mTextIndex].
 */
using UnityEngine;

public class ToolTip : MonoBehaviour
{
	public int mTextIndex = 0;

	public string mText = null;
	public AudioClip mSound;
	private void OnTooltip(bool val)
	{	
		if(string.IsNullOrEmpty(mText))
			mText= CRConfigManager.mWords[mTextIndex];

		if(val)
		{
			UI_ToolTip.ShowText(mText);
		}
		else
		{
			UI_ToolTip.Hide();
		}
	}
}
