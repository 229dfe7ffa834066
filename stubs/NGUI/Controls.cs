// Stand-in for NGUI's controls, events, layout, tweens, UICamera, NGUIMath and NGUITools: the state and calls the screens read back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;
        /// <summary>
        /// The field name is ignored here: value is always obj itself, whereas NGUI reads the named
        /// field or property of obj when field is set.
        /// </summary>
        public object value { get { return obj; } }
    }

    public MonoBehaviour target;
    public string methodName;
    public Parameter[] parameters = new Parameter[0];
    readonly Action callback;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
        MethodInfo m = target == null ? null : target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        int count = m == null ? 0 : m.GetParameters().Length;
        parameters = new Parameter[count];
        for (int i = 0; i < count; i++) parameters[i] = new Parameter();
    }

    public EventDelegate(Action call) { callback = call; }

    public bool Execute()
    {
        if (callback != null) { callback(); return true; }
        if (!target) return false;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) return false;
        object[] args = parameters.Select(p => p == null ? null : (object)p.obj).ToArray();
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }

    public static void Add(List<EventDelegate> list, EventDelegate del) { if (list != null && !list.Contains(del)) list.Add(del); }
    public static void Add(List<EventDelegate> list, Action call) { Add(list, new EventDelegate(call)); }
    /// <summary>
    /// A null list throws here, where NGUI's Set leaves a null list alone.
    /// </summary>
    public static void Set(List<EventDelegate> list, EventDelegate del) { list.Clear(); list.Add(del); }
    public static bool Remove(List<EventDelegate> list, EventDelegate del) { return list != null && list.Remove(del); }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    public object parameter;
    public VoidDelegate onSubmit, onClick, onDoubleClick;
    public BoolDelegate onHover, onPress, onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;
    public KeyCodeDelegate onKey;

    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
    void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    internal bool HasClick { get { return onClick != null; } }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color defaultColor = Color.white;
    public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
    public Color pressed = new Color(0.72f, 0.64f, 0.47f, 1f);
    public float duration = 0.2f;
    protected State mState = State.Normal;

    public State state { get { return mState; } set { SetState(value, false); } }

    /// <summary>
    /// Only the state is stored; no colour is tweened on tweenTarget, as NGUI's UIButtonColor does.
    /// </summary>
    public virtual void SetState(State state, bool instant) { mState = state; }
}

public class UIButton : UIButtonColor
{
    public string normalSprite = "";
    public string hoverSprite = "";
    public string pressedSprite = "";
    public string disabledSprite = "";
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] bool mEnabled = true;

    /// <summary>
    /// A plain flag in this stub: NGUI's isEnabled also reads and toggles the button's collider,
    /// while this stub leaves colliders alone.
    /// </summary>
    public bool isEnabled
    {
        get { return mEnabled; }
        set { mEnabled = value; SetState(value ? State.Normal : State.Disabled, false); }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        UISprite sprite = (tweenTarget != null ? tweenTarget : gameObject).GetComponents<UISprite>().FirstOrDefault();
        string name = state == State.Disabled ? disabledSprite : state == State.Pressed ? pressedSprite : state == State.Hover ? hoverSprite : normalSprite;
        if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
    }

    void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite = "";
    public string hoverSprite = "";
    public string pressedSprite = "";
    public string disabledSprite = "";
    [SerializeField] bool mEnabled = true;

    public bool isEnabled
    {
        get { return mEnabled; }
        set
        {
            mEnabled = value;
            UISprite sprite = target != null ? target : GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value ? normalSprite : disabledSprite;
        }
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public string savedAs = "";

    public string value { get { return mValue; } set { mValue = value ?? ""; if (label != null) label.text = mValue; } }
    public string text { get { return value; } set { this.value = value; } }
    public void SaveValue() { if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, mValue); }
    void OnSubmit() { EventDelegate.Execute(onSubmit); }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            if (value && group != 0)
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                    if (other != this && other.group == group) other.value = false;
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    public bool isChecked { get { return value; } set { this.value = value; } }

    void OnClick() { if (group == 0 || !value) value = !value; }
}

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { float v = Mathf.Clamp01(value); if (v == mValue) return; mValue = v; EventDelegate.Execute(onChange); }
    }
}

public class UISlider : UIProgressBar
{
    public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] int mDepth;
    public float alpha = 1f;
    public Vector2 clipOffset;

    public int depth { get { return mDepth; } set { mDepth = value; } }
}

public class UIScrollView : MonoBehaviour
{
    public Vector3 scrolled;
    /// <summary>
    /// Only the scrolled offset is kept and no panel moves or clips, whereas NGUI's ResetPosition
    /// and Scroll shift the panel.
    /// </summary>
    public void ResetPosition() { scrolled = Vector3.zero; }
    public void Scroll(float delta) { scrolled.y += delta; }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public Vector3 target = Vector3.zero;
    public OnFinished onFinished;

    /// <summary>
    /// Jumps to target on the first frame and finishes at once, where NGUI's SpringPanel eases over
    /// several frames before calling onFinished.
    /// </summary>
    void Update()
    {
        transform.localPosition = target;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
    GameObject mCenteredObject;
    bool mMoving;

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>Centres on the target; as the spring that moves the list, onFinished comes on the next frame.</summary>
    public void CenterOn(Transform target)
    {
        mCenteredObject = target != null ? target.gameObject : null;
        mMoving = true;
    }

    /// <summary>
    /// Picks the first active child, whereas NGUI centres on the child nearest the panel's centre.
    /// </summary>
    public void Recenter()
    {
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf) { CenterOn(t); return; }
    }

    void OnEnable() { if (mCenteredObject == null) Recenter(); }

    void Update()
    {
        if (!mMoving) return;
        mMoving = false;
        if (onFinished != null) onFinished();
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;
    public Comparison<Transform> onCustomSort;

    public BetterList<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        if (onCustomSort != null) list.Sort(onCustomSort);
        else if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        BetterList<Transform> result = new BetterList<Transform>();
        foreach (Transform t in list) result.Add(t);
        return result;
    }

    public void Reposition()
    {
        BetterList<Transform> list = GetChildList();
        for (int i = 0; i < list.size; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int pos = maxPerLine > 0 ? i % maxPerLine : i;
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * pos, -cellHeight * line, z)
                : new Vector3(cellWidth * line, -cellHeight * pos, z);
        }
    }

    public bool RemoveChild(Transform t)
    {
        if (t == null || t.parent != transform) return false;
        t.parent = null;
        Reposition();
        return true;
    }

    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    /// <summary>
    /// Never read in Update, so the tween starts at once, where NGUI waits delay seconds first.
    /// </summary>
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    protected float mFactor;
    float mDir = 1f;


    protected abstract void OnUpdate(float factor, bool isFinished);

    void Update()
    {
        float d = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += d * mDir;
        bool finished = false;
        if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDir = 1f; }
        }
        else if (mFactor >= 1f) { mFactor = 1f; finished = true; }
        OnUpdate(Mathf.Clamp01(mFactor), finished);
        if (finished) { enabled = false; EventDelegate.Execute(onFinished); }
    }

    public void ResetToBeginning() { mFactor = 0f; mDir = 1f; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    void OnEnable() { if (mFactor >= 1f) ResetToBeginning(); }
}

/// <summary>Delivers the host's clicks and presses as NGUI's UICamera does.</summary>
public class UICamera : MonoBehaviour
{
    public static GameObject selectedObject;
    public float tooltipDelay = 1f;

    static bool Accepts(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        foreach (Collider c in go.GetComponents<Collider>()) if (!c.enabled) return false;
        foreach (UIButton b in go.GetComponents<UIButton>()) if (!b.isEnabled) return false;
        return true;
    }

    /// <summary>A click on go: OnClick to it, and the prefab's button binding (method on the nearest script above it).</summary>
    public static bool Click(GameObject go, string method)
    {
        if (!Accepts(go)) { Debug.Log("click refused: " + (go == null ? "(none)" : NGUITools.GetHierarchy(go))); return false; }
        selectedObject = go;
        bool handled = go.GetComponents<UIEventListener>().Any(l => l.HasClick) || go.GetComponents<UIButton>().Any(b => b.onClick.Count > 0);
        go.SendMessage("OnClick");
        if (handled && method == "OnButtonClick") return true;
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
                if (!(mb is UIEventListener) && !(mb is UIButton) && Engine.HasMethod(mb, method))
                {
                    Engine.CallMethod(mb, method, go);
                    return true;
                }
        return handled;
    }

    public static bool Press(GameObject go, bool pressed)
    {
        if (!Accepts(go)) return false;
        go.SendMessage("OnPress", pressed);
        return true;
    }

    public static bool Submit(GameObject go)
    {
        if (!Accepts(go)) return false;
        go.SendMessage("OnSubmit");
        return true;
    }
}

public class UIRoot : MonoBehaviour
{
}

public static class NGUIMath
{
    // Texture coordinates (0..1, origin at the bottom) to pixels (origin at the top).
    public static Rect ConvertToPixels(Rect rect, int width, int height, bool round)
    {
        Rect final = new Rect();
        final.xMin = rect.xMin * width;
        final.xMax = rect.xMax * width;
        final.yMin = (1f - rect.yMax) * height;
        final.yMax = (1f - rect.yMin) * height;
        // Position and size are rounded here, not each edge as NGUI does, so an edge can land a
        // pixel off: xMin 0.4 and xMax 1.8 at width 1 give x 0 and width round(1.4) = 1, so the
        // right edge is 1, where rounding the edges gives 0 and 2.
        if (round)
        {
            final = new Rect(Mathf.Round(final.x), Mathf.Round(final.y), Mathf.Round(final.width), Mathf.Round(final.height));
        }
        return final;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            // Copies the prefab's local position, rotation and scale, whereas NGUI's AddChild
            // resets the child to zero position, identity rotation and unit scale.
            go.transform.localPosition = prefab.transform.localPosition;
            go.transform.localRotation = prefab.transform.localRotation;
            go.transform.localScale = prefab.transform.localScale;
            go.layer = parent.layer;
        }
        return go;
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        if (parent != null) { go.transform.SetParent(parent.transform, false); go.layer = parent.layer; }
        return go;
    }

    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        Camera[] cams = UnityEngine.Object.FindObjectsOfType<Camera>();
        foreach (Camera c in cams) if ((c.cullingMask & mask) != 0 && c.GetComponents<UICamera>().Length > 0) return c;
        foreach (Camera c in cams) if ((c.cullingMask & mask) != 0) return c;
        return null;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform t in go.transform) SetLayer(t.gameObject, layer);
    }

    public static string GetHierarchy(GameObject obj)
    {
        string path = obj.name;
        for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    /// <summary>Drops NGUI's [RRGGBB] and [-] colour codes.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '[')
            {
                int end = text.IndexOf(']', i);
                if (end > i)
                {
                    string code = text.Substring(i + 1, end - i - 1);
                    // Only [-] and six-digit colour codes are dropped; others such as [b], [i] or
                    // eight-digit [RRGGBBAA] remain, where NGUI strips those as well.
                    if (code == "-" || (code.Length == 6 && code.All(Uri.IsHexDigit))) { i = end; continue; }
                }
            }
            sb.Append(text[i]);
        }
        return sb.ToString();
    }

    public static Color ApplyPMA(Color c)
    {
        if (c.a != 1f) { c.r *= c.a; c.g *= c.a; c.b *= c.a; }
        return c;
    }
}
