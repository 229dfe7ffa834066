/*
 * Appends text lines to a list and shows them all, joined by newlines, on a UILabel that is taken
 * from this GameObject when none is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class MCUI_ChatList : MonoBehaviour
{
	public UILabel textLabel;
	private List<string> mLines = new List<string>();

	void Awake()
	{
		if (textLabel == null) {
			textLabel = GetComponent<UILabel>();
		}
	}

	public void Add(string text)
	{
		mLines.Add(text);
		if (textLabel != null) {
			textLabel.text = string.Join("\n", mLines.ToArray());
		}
	}
}
