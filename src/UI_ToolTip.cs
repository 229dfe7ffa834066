using UnityEngine;

/// <summary>
/// Shows a tooltip with the given text near the mouse position.
/// </summary>
public class UI_ToolTip : MonoBehaviour
{
	/// <summary>
	/// Single active tooltip; ShowText silently does nothing while this is null.
	/// </summary>
	private static UI_ToolTip mInstance;

	public Camera uiCamera;
	public float appearSpeed = 10f;
	public bool scalingTransitions = true;
	public UILabel mText;
	public UISlicedSprite background;
	public Vector3 offset = new Vector3(20f, 0, 0);

	/// <summary>
	/// Static so Hide can run before Start or from any caller; it is never cleared in OnDestroy, so
	/// Hide may touch a destroyed transform.
	/// </summary>
	private static Transform mTrans;

	private float mTarget = 0f;
	private float mCurrent = 0f;
	private Vector3 mPos;
	private Vector3 mSize;
	private UIWidget[] mWidgets;

	/// <summary>
	/// Create an instance of the tool tip and remember its transform.
	/// </summary>

	void Awake()
	{
		mInstance = this;
		mTrans = transform;
	}

	void OnDestroy() { mInstance = null; }

	/// <summary>
	/// Initialize the tooltip and start hidden.
	/// </summary>

	void Start()
	{
		mWidgets = GetComponentsInChildren<UIWidget>();
		mText = GetComponentInChildren<UILabel>();
		background = GetComponentInChildren<UISlicedSprite>();
		mPos = mTrans.localPosition;
		mSize = mTrans.localScale;
		Hide();
	}

	void Update()
	{
		if (mCurrent != mTarget)
		{
			// Lerp by deltaTime*appearSpeed eases toward the target; with speed 10 at 60 fps each
			// frame closes about 17% of the gap.
			mCurrent = Mathf.Lerp(mCurrent, mTarget, Time.deltaTime * appearSpeed);
			// Snap once within 0.001 so the fade ends and Update stops doing work.
			if (Mathf.Abs(mCurrent - mTarget) < 0.001f) mCurrent = mTarget;
			// Squaring makes the fade start slowly: at mCurrent 0.5 the alpha is 0.25.
			SetAlpha(mCurrent * mCurrent);

			if (scalingTransitions)
			{
				Vector3 offset = mSize * 0.25f;
				offset.y = -offset.y;

				// Scale runs from 1.5 when hidden down to 1.0 when fully shown.
				Vector3 scale = Vector3.one * (1.5f - mCurrent * 0.5f);
				Vector3 pos = Vector3.Lerp(mPos - offset, mPos, mCurrent);
				mTrans.localPosition = pos;
				mTrans.localScale = scale;
			}
		}
	}

	/// <summary>
	/// Set the alpha of all widgets to the specified value.
	/// </summary>

	void SetAlpha(float val)
	{
		// Requires Start to have filled mWidgets; calling this earlier would throw.
		for (int i = 0, imax = mWidgets.Length; i < imax; ++i)
		{
			UIWidget w = mWidgets[i];
			Color c = w.color;
			c.a = val;
			w.color = c;
		}
	}

	/// <summary>
	/// Set the tooltip values.
	/// </summary>

	void SetText(string tooltipText)
	{
		if (mText != null && !string.IsNullOrEmpty(tooltipText))
		{
			mTarget = 1f;
			mText.text = tooltipText;
			mPos = Input.mousePosition;

			// Update the size of the tooltip
			if (background != null)
			{
				Transform bg = background.transform;
				Transform t = mText.transform;

				Vector3 offset = t.localPosition;
				Vector3 scale = t.localScale;

				mSize = new Vector3(Mathf.Min(300f, mText.relativeSize.x), mText.relativeSize.y, 1f);
				// This overwrites the 300-unit width cap computed just above, so wide text is not
				// capped.
				mSize = mText.relativeSize;
				mSize.x *= scale.x;
				mSize.y *= scale.y;

				// Width adds both horizontal borders plus twice the label's inset beyond the left
				// border, keeping equal padding on each side.
				mSize.x = mSize.x + (background.border.x + background.border.z + (offset.x - background.border.x) * 2f) ;
				mSize.y = mSize.y + (background.border.y + background.border.w + (-offset.y - background.border.y) * 2f);
				mSize.z = 1f;
				bg.localScale = mSize;
			}

			// Calculate the starting position
			if (uiCamera != null)
			{
				// Converts pixels to 0..1 viewport coordinates; the pixel offset added below is
				// converted to viewport units as well.
				mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
				mPos.y = Mathf.Clamp01(mPos.y / Screen.height);

				// World space constant size calculation
				float size = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;
				float pixelSizeAdjustment = Screen.height * 0.5f / size;
				Vector2 bgSize = new Vector2(pixelSizeAdjustment * mSize.x / Screen.width, pixelSizeAdjustment * mSize.y / Screen.height);

				mPos += new Vector3(offset.x / Screen.width, offset.y / Screen.height, offset.z);
				// Pushes the tooltip left or up so its background stays inside the viewport.
				mPos.x = Mathf.Min(mPos.x, 1f - bgSize.x);
				mPos.y = Mathf.Max(mPos.y, bgSize.y);

				mTrans.position = uiCamera.ViewportToWorldPoint(mPos);
				mPos = mTrans.localPosition;
			}
			else
			{
				mPos += offset;

				// Pixel-perfect values (Using 'overlay')

				// Keep the tooltip on screen
				if (mPos.x + mSize.x > Screen.width) mPos.x = Screen.width - mSize.x;
				if (mPos.y - mSize.y < 0f) mPos.y = mSize.y;

				// Translate to world-relative coordinates (needed by 'overlay mode')
				mPos.x -= Screen.width * 0.5f;
				mPos.y -= Screen.height * 0.5f;
			}
			// Update the target position
			mPos.z = -8;
		}
		else
		{
			mTarget = 0f;
		}
	}

	/// <summary>
	/// Show a tooltip with the specified text.
	/// </summary>

	static public void ShowText(string tooltipText) { if (mInstance != null) mInstance.SetText(tooltipText); }

	/// <summary>
	/// Hide the tooltip.
	/// </summary>

	static public void Hide()
	{
        if (mTrans != null)
        {
            // Moves far off-screen as well as fading, so a hidden tooltip cannot show even at
            // partial alpha.
            mTrans.localPosition = new Vector3(-10000f, 0f, 0f);
            // Assumes mInstance is set whenever mTrans is; both are assigned together in Awake.
            mInstance.mTarget = 0f;
		}    
    }
}
