/*
 * Builds tiled-sprite geometry for NGUI. OnFill repeats the atlas sprite's rectangle across a unit
 * quad and adds four vertices, four UVs and four colours per tile to the caller's lists. Tile size
 * is the sprite's pixel rectangle divided by the transform's local scale, so the widget's scale
 * sets how many tiles fit. The fill setters set mChanged only when the stored value really
 * differs.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Sprite (Tiled_car)")]
public class UITiledSprite_Car : UISlicedSprite
{
	public enum FillDirection
	{
		Horizontal,
		Vertical,
		Radial90,
		Radial180,
		Radial360
	}

	[SerializeField]
	[HideInInspector]
	private bool mInvert;

	[SerializeField]
	[HideInInspector]
	private FillDirection mFillDirection = FillDirection.Radial360;

	[SerializeField]
	[HideInInspector]
	private float mFillAmount = 1f;

	
	public FillDirection fillDirection
	{
		get
		{
			return mFillDirection;
		}
		set
		{
			if (mFillDirection != value)
			{
				mFillDirection = value;
				mChanged = true;
			}
		}
	}


	public float fillAmount
	{
		get
		{
			return mFillAmount;
		}
		set
		{
			// The value is clamped before the comparison, so setting 1.5 when the fill is already
			// 1 does not mark the widget changed.
			float clamped = Mathf.Clamp01(value);
			if (mFillAmount != clamped)
			{
				mFillAmount = clamped;
				mChanged = true;
			}
		}
	}
	
	public bool invert
	{
		get
		{
			return mInvert;
		}
		set
		{
			if (mInvert != value)
			{
				mInvert = value;
				mChanged = true;
			}
		}
	}

	/// <summary>
	/// Always reports a zero border, replacing whatever the sliced base would return.
	/// </summary>
	public override Vector4 border
	{
		get
		{
			return Vector4.zero;
		}
	}

	/// <summary>
	/// Rounds position to whole units and x/y scale to whole numbers, and forces z scale to 1.
	/// </summary>
	public override void MakePixelPerfect()
	{
		Vector3 localPosition = base.cachedTransform.localPosition;
		localPosition.x = Mathf.RoundToInt(localPosition.x);
		localPosition.y = Mathf.RoundToInt(localPosition.y);
		localPosition.z = Mathf.RoundToInt(localPosition.z);
		base.cachedTransform.localPosition = localPosition;
		Vector3 localScale = base.cachedTransform.localScale;
		localScale.x = Mathf.RoundToInt(localScale.x);
		localScale.y = Mathf.RoundToInt(localScale.y);
		localScale.z = 1f;
		base.cachedTransform.localScale = localScale;
	}

	public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
	{
		Texture mainTexture = base.material.mainTexture;
		// Without a texture no UVs can be computed, so nothing is added.
		if (mainTexture == null)
			return;
		
		Rect outer = mOuter;
		// Converting to pixels keeps the tile size and the UV divisions below in pixel units.
		if (base.atlas.coordinates == UIAtlas.Coordinates.TexCoords)
		{
			outer = NGUIMath.ConvertToPixels(outer, mainTexture.width, mainTexture.height, true);
		}
		var scale = (Vector2)base.cachedTransform.localScale;
		float pixelSize = base.atlas.pixelSize;
		// Tile size is a fraction of the unit quad. For example, a 32-pixel sprite on a widget
		// scaled to 128 with pixelSize 1 gives 0.25, so four tiles per row.
		float tileWidth = Mathf.Abs(outer.width / scale.x) * pixelSize;
		float tileHeight = Mathf.Abs(outer.height / scale.y) * pixelSize;
		// The clamp stops near-zero steps from making the loops add a huge number of tiles.
		if (tileWidth < 0.01f || tileHeight < 0.01f)
		{
			Debug.LogWarning("The tiled sprite (" + NGUITools.GetHierarchy(base.gameObject) + ") is too small.\nConsider using a bigger one.");
			tileWidth = 0.01f;
			tileHeight = 0.01f;
		}
		Vector2 uvMin = new Vector2(outer.xMin / (float)mainTexture.width, outer.yMin / (float)mainTexture.height);
		Vector2 uvMax = new Vector2(outer.xMax / (float)mainTexture.width, outer.yMax / (float)mainTexture.height);
		Vector2 uvClip = uvMax;
		Color32 color = ((!base.atlas.premultipliedAlpha) ? base.color : NGUITools.ApplyPMA(base.color));
		float y = 0f;
		while (y < 1f)
		{
			float x = 0f;
			// Reset for each row, because the last tile of the previous row may have clipped it.
			uvClip.x = uvMax.x;
			float yEnd = y + tileHeight;
			// The last row can run past the quad. With y=0.9 and tileHeight 0.25, yEnd is 1.15, so
			// the V range is cut to 0.1/0.25 = 40% of the sprite and yEnd is clamped to 1.
			if (yEnd > 1f)
			{
				uvClip.y = uvMin.y + (uvMax.y - uvMin.y) * (1f - y) / (yEnd - y);
				yEnd = 1f;
			}
			float xOffset = 0f;
			float yOffset = 0f;
			float xLimit = 1f;
			float ySign = -1f;
			float uvXMin = mOuterUV.xMin;
			float uvYMin = mOuterUV.yMin;
			float uvXMax = mOuterUV.xMax;
			float uvYMax = mOuterUV.yMax;

			switch (mFillDirection)
			{
				case FillDirection.Horizontal:
				case FillDirection.Vertical:
				{
					float fillWidth = (uvXMax - uvXMin) * mFillAmount;
					float fillHeight = (uvYMax - uvYMin) * mFillAmount;
					if(fillDirection == FillDirection.Horizontal)
					{
						if (mInvert)
						{
							xOffset = 1f - mFillAmount;
							uvXMin = uvXMax - fillWidth;
						}
						else
						{
							// With fillAmount 0.5 and tileWidth 0.25, columns start only at x=0
							// and x=0.25, so the row ends at 0.5.
							xLimit *= mFillAmount;
							uvXMax = uvXMin + fillWidth;
						}
					}
					else 
					{
						if (mInvert)
						{
							ySign *= mFillAmount;
							uvYMin = uvYMax - fillHeight;
						}
						else
						{
							yOffset = -(1f - mFillAmount);
							uvYMax = uvYMin + fillHeight;
						}
					}
					break;
				}
			}
			while (x < xLimit)
			{
				float formerWidth = x + tileWidth;
				if (formerWidth > 1f)
				{
					// This is the same proportional cut as for rows, applied to the last column's
					// U range.
					uvClip.x = uvMin.x + (uvMax.x - uvMin.x) * (1f - x) / (formerWidth - x);
					formerWidth = 1f;
				}

				// Rows grow downward along negative y, and each quad starts at its top-right
				// corner.
				verts.Add(new Vector3(formerWidth, -y, 0f));
				verts.Add(new Vector3(formerWidth, -yEnd, 0f));
				verts.Add(new Vector3(x, -yEnd, 0f));
				verts.Add(new Vector3(x, -y, 0f));

				// V is stored as 1 minus the pixel-derived value, in the same corner order as the
				// vertices above.
				uvs.Add(new Vector2(uvClip.x, 1f - uvMin.y));
				uvs.Add(new Vector2(uvClip.x, 1f - uvClip.y));
				uvs.Add(new Vector2(uvMin.x, 1f - uvClip.y));
				uvs.Add(new Vector2(uvMin.x, 1f - uvMin.y));
				
				cols.Add(color);
				cols.Add(color);
				cols.Add(color);
				cols.Add(color);
				x += tileWidth;
			}
			y += tileHeight;
		}
	}
}
