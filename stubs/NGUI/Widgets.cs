// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture), atlases, fonts and BetterList: they keep what they show.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
        buffer[size++] = item;
    }

    public void Clear() { size = 0; }
    public bool Contains(T item) { return Array.IndexOf(buffer, item, 0, size) >= 0; }
    public void Sort(Comparison<T> comparer) { Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer)); }

    public T[] ToArray()
    {
        T[] r = new T[size];
        Array.Copy(buffer, r, size);
        return r;
    }

    public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; i++) yield return buffer[i]; }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}

public class UIAtlas : MonoBehaviour
{
    public enum Coordinates { Pixels, TexCoords }

    // The stand-in's sprites are the whole texture (see UISprite.mOuter), given in texture coordinates.
    public Coordinates coordinates = Coordinates.TexCoords;
    public float pixelSize = 1f;
    public bool premultipliedAlpha;
    public Material spriteMaterial;
}

public class UIFont : MonoBehaviour
{
    public UIAtlas atlas;
}

public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected Material mMat;
    protected bool mChanged = true;
    Transform mTrans;

    public Color color { get { return mColor; } set { mColor = value; mChanged = true; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; mChanged = true; } }
    /// <summary>
    /// depth, width and height only store the value in this stub; NGUI's widgets also clamp the
    /// size to their minimum and mark themselves for a redraw.
    /// </summary>
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public Vector2 relativeSize { get { return new Vector2(mWidth, mHeight); } }
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; mChanged = true; }

    public virtual Vector4 border { get { return Vector4.zero; } }
    public virtual Material material { get { return mMat; } set { mMat = value; } }
    public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { if (material != null) material.mainTexture = value; } }
    /// <summary>
    /// Does nothing in this stub, where NGUI snaps the widget to whole pixels and a sprite also
    /// takes its sprite's size.
    /// </summary>
    public virtual void MakePixelPerfect() { }
    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }
}

/// <summary>
/// UISprite keeps the base zero border in this stub, where NGUI's sprite reports the border of its
/// atlas sprite.
/// </summary>
public class UISprite : UIWidget
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;
    protected Rect mOuter = new Rect(0, 0, 1, 1);
    protected Rect mOuterUV = new Rect(0, 0, 1, 1);

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; mChanged = true; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; mChanged = true; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); mChanged = true; } }

    public override Material material
    {
        get { return mAtlas != null && mAtlas.spriteMaterial != null ? mAtlas.spriteMaterial : base.material; }
        set { base.material = value; }
    }
}

public class UISlicedSprite : UISprite { }

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public UIFont font;

    public string text { get { return mText; } set { mText = value ?? ""; mChanged = true; } }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public override Texture mainTexture { get { return mTexture; } set { mTexture = value; mChanged = true; } }
    public override Material material { get { return mMat; } set { mMat = value; mChanged = true; } }
}
