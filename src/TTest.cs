/*
 * Hooks each listed NGUI UIEventListener event on its own GameObject to a handler that only logs
 * the event name and its argument.
 */
using UnityEngine;

public class TTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// UIEventListener.Get returns the listener on this object, adding one if needed; assigning
		// with = replaces any handler already set for that event instead of adding to it.
		UIEventListener.Get(gameObject).onSubmit     = Submit;
        UIEventListener.Get(gameObject).onClick      = Click;
        UIEventListener.Get(gameObject).onDoubleClick= DoubleClick;
        UIEventListener.Get(gameObject).onHover      = Hover;
        UIEventListener.Get(gameObject).onPress      = Press;
        UIEventListener.Get(gameObject).onSelect     = Select;
        UIEventListener.Get(gameObject).onScroll     = Scroll;
        UIEventListener.Get(gameObject).onDrag       = Drag;
        UIEventListener.Get(gameObject).onDrop       = Drop;
        UIEventListener.Get(gameObject).onKey        = Key;
	}
	
	void Submit(GameObject button)
    {
        Debug.Log("===OnSubmit()====");
    }
    void Click(GameObject button)
    {
        Debug.Log("===OnClick()====");
    }
    void DoubleClick(GameObject button)
    {
        Debug.Log("===OnDoubleClick()====");
    }
    /// <summary>
    /// Hover, press and select receive a bool for the new state, so each logs both the start and
    /// the end of the interaction.
    /// </summary>
    void Hover(GameObject button, bool isOver)
    {
        Debug.Log("===OnHover()===="+isOver);
    }
    void Press(GameObject button, bool isPressed)
    {
        Debug.Log("===OnPress()===="+isPressed);
    }
    void Select(GameObject button, bool selected)
    {
        Debug.Log("===OnSelect()===="+selected);
    }
    void Scroll(GameObject button, float delta)
    {
        Debug.Log("===OnScroll()===="+delta);
    }
    void Drag(GameObject button, Vector2 delta)
    {
        Debug.Log("===OnDrag()===="+delta);
    }

    void Drop(GameObject button, GameObject go)
    {
        Debug.Log("===OnDrop()===="+go);
    }
    void Key(GameObject button, KeyCode key)
    {
        Debug.Log("===OnKey()===="+key);
    }
	
}
