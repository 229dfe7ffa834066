/*
 * Holds the item-reward popup plus two small helpers. UI_popupMsg queues items through AddItem and
 * shows the first one with its name, icon and count; Update keeps it opaque for one second, fades
 * it out over the next, then drops it and shows the next queued item. ButtonAnimation moves a
 * button around a five-point carousel whose path is a static list shared by all instances,
 * resizing, recolouring and reordering it by position. DontDestroy keeps its object alive across
 * scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_popupMsg : CRBaseUI {

	public static UI_popupMsg instance;
	
	UILabel labMsg;

    UISprite icoItem;

    UILabel labNum;

    UIPanel popupMsg;

    /// <summary>
    /// isAn enables the countdown in Update; anTime restarts at 2 seconds for each shown item.
    /// </summary>
    bool isAn = false;

    float anTime = 2;

    public class itemInfo
    {
        public uint itemID;
        public int num;
    }
    List<itemInfo> nItems = new List<itemInfo>();
	
	public override void OnStart()
	{
		instance = this;

        popupMsg = this.gameObject.GetComponent<UIPanel>();
		labMsg = transform.Find ("labMsg").GetComponent<UILabel>();

        labNum = transform.Find("labNum").GetComponent<UILabel>();

        icoItem = transform.Find("icoItem").GetComponent<UISprite>();

        Show(false);
	}

    public void AddItem(uint itemID, int num)
    {
        itemInfo newItem = new itemInfo();
        newItem.itemID = itemID;
        newItem.num = num;

        nItems.Add(newItem);

        // Show(true) restarts the display and timer on the item at the head of the queue, not on
        // the one just added.
        if (nItems.Count > 0)
        {
            Show(true);
        }
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            SetValue();
        }
    }
	
	public void SetValue()
	{
        uint itemID = nItems[0].itemID;
        if (CRConfigManager.cfg_item.ContainsKey(itemID))
        {
            labMsg.text = CRConfigManager.cfg_item[itemID].name;
        }
		
		CRUIManager.instance.setSpriteIco(icoItem, "Atlas_Items", CRConfigManager.cfg_item[itemID].ico + "_zc");

		labNum.text = "X" + nItems[0].num;


        StarAn();
	}

    public void StarAn()
    {
        popupMsg.alpha = 1;
        anTime = 2;
        isAn = true;
    }

    void Update()
    {
        if (isAn)
        {
            anTime -= Time.deltaTime;

            // Alpha follows the remaining time during the last second: 0.4 seconds left gives
            // alpha 0.4; above one second the panel stays opaque.
            if (anTime < 1 && anTime > 0)
            {
                float value = anTime * 1;
                popupMsg.alpha = value;
            }
            else if (anTime <= 0)
            {
                // The finished item leaves the queue, and the next one, if any, is shown with a
                // fresh 2-second timer.
                nItems.Remove(nItems[0]);
                Show(false);

                if (nItems.Count > 0)
                {
                    Show(true);
                }
            }
        }
    }
}

public class ButtonAnimation : MonoBehaviour
{
    private static List<Vector3> mPath = new List<Vector3>(5);
    private UISprite sprite;
    private UIImageButton selfBtn;
    private int depth;
    private int mItemIndex;
    /// <summary>
    /// Carousel positions run 0 to 4 with 2 as the centre; moves wrap past either end.
    /// </summary>
    private int MaxIndex=4;
    private int MidIndex = 2;
    public int mIndex;
    private int target_index;
    private float MoveTime;
    private bool isMoving=false;
    private bool isClockwise;
    Transform mTran;
    Vector3 currPos;
    Vector3 targetPos;
    private float passTime = 0;

    string nomalSprit=string.Empty;
    string hoverSprit = string.Empty;

    // Use this for initialization
    void Start()
    {
        mTran = transform;
        sprite = transform.Find("Background").GetComponent<UISprite>();
        selfBtn = transform.GetComponent<UIImageButton>();
        // The name must have a four-character prefix before the number: "item3" starts at position
        // 3.
        mItemIndex = int.Parse(gameObject.name.Substring(4)); //获取名字后面的数字
        mIndex = mItemIndex;
        target_index = mItemIndex;
        nomalSprit = selfBtn.normalSprite;
        hoverSprit = selfBtn.hoverSprite;
        depth = sprite.depth;
        updateSprite();
    }
    void OnHover(bool isOver)
    {
        // The centre button keeps full size and ignores hover; others grow from 48 to 64 and rise
        // to depth 7 while hovered, then shrink back to their position depth.
        if (mIndex == MidIndex)
        {
            sprite.transform.localScale = new Vector3(64,64, 1);
            return;
        }
        if (isOver)
        {
            sprite.transform.localScale = new Vector3(48, 48, 1);
            iTween.ScaleTo(sprite.gameObject, new Vector3(64, 64, 1), 0.5f);
            sprite.depth = 7;
        }
        else
        {
            sprite.transform.localScale = new Vector3(64, 64, 1);
            iTween.ScaleTo(sprite.gameObject, new Vector3(48, 48, 1), 0.5f);
            sprite.depth = depth;
        }
    }
    public void ClickOn()
    {
        OnPress(false);
    }
    void OnPress(bool pressed)
    {
        if (pressed == false)
            return;

    }

    // Update is called once per frame
    void Update()
    {
        if (isMoving)
        {
            passTime += Time.deltaTime;

            // Each path segment takes MoveTime; when it ends the button snaps to the point and
            // MoveToTarget starts the next segment or stops.
            if (passTime > MoveTime)
            {
                mTran.localPosition = targetPos;
                MoveToTarget();
            }
            else
            {
                float rate = passTime / MoveTime;
                Vector3 movePos = Vector3.Lerp(currPos, targetPos, rate);
                mTran.localPosition = movePos;
            }
        }
    }
    public void toTarget()
    {
        isMoving = false;
        mTran.localPosition = getPathPoint(target_index);
        mIndex = target_index;
    }
    public void moveToTarget(int steps, float time, bool clockwise)
    {
        int index = mIndex;
        if (clockwise)
        {
            index += steps;
        }
        else
        {
            index -= steps;
        }
        // Wraps across the five positions: from 3, three steps clockwise gives 6, then 6 - 5 = 1.
        if (index < 0)
        {
            index += MaxIndex+1;
        }
        if (index > MaxIndex)
        {
            index -= MaxIndex+1;
        }
        target_index = index;
        if (target_index != mIndex)
        {
            isClockwise = clockwise;
            MoveTime = time;
            MoveToTarget();
            isMoving = true;
        }
    }
    /// <summary>
    /// Advances one position per call, so a multi-step move walks through every intermediate path
    /// point.
    /// </summary>
    void MoveToTarget()
    {
        if (target_index != mIndex)
        {
            nextIndex();
            passTime = 0;
            currPos = mTran.localPosition;
            targetPos = getPathPoint(mIndex);
        }
        else
        {
            iTween.Stop(sprite.gameObject);
            isMoving = false;
        }
        updateSprite();
    }

    void nextIndex()
    {
        if (isClockwise)
        {
            mIndex++;
        }
        else
        {
            mIndex--;
        }
        // Wrapping past an end jumps straight to the opposite point instead of lerping across.
        if (mIndex < 0 )
        { 
            mIndex = MaxIndex;
            mTran.localPosition = getPathPoint(mIndex);
        }
        else if (mIndex >MaxIndex )
        {
            mIndex = 0;
            mTran.localPosition = getPathPoint(mIndex);
        }
    }

    void updateSprite()
    {
        // Depth grows toward the centre (0 and 4 lowest, 1 and 3 next), the end positions are half
        // transparent, and only the centre uses the hover sprite at size 64.
        if (mIndex < MidIndex)
        {
            sprite.depth = mIndex;
            depth = mIndex;
            if(mIndex<1)
            {
                sprite.color = new Color(1,1,1,.5f);
            }
            else
            {
                sprite.color = Color.white;
            }
            sprite.transform.localScale = new Vector3(48, 48, 1);
            selfBtn.normalSprite = nomalSprit;
            sprite.spriteName = nomalSprit;
        }
        else if(mIndex == MidIndex)
        {
            sprite.transform.localScale = new Vector3(64, 64, 1);
            selfBtn.normalSprite = hoverSprit;
            sprite.spriteName = hoverSprit;
        }
        else if (mIndex > 2)
        {
            sprite.depth = MaxIndex - mIndex;
            depth = MaxIndex - mIndex;
            if (mIndex > 3)
            {
                sprite.color = new Color(1, 1, 1, .5f);
            }
            else
            {
                sprite.color = Color.white;
            }
            sprite.transform.localScale = new Vector3(48, 48, 1);
            selfBtn.normalSprite = nomalSprit;
            sprite.spriteName = nomalSprit;
        }
    }

    Vector3 getPathPoint(int index)
    {
        Vector3 p = Vector3.zero;
        // An index beyond the path yields the origin.
        if (mPath.Count > index)
        {
            p = mPath[index];
        }
        return p;
    }
    public static void setPath(Vector3[] path)
    {
        // Appends to the static list shared by all instances; path entry i is carousel position i.
        foreach (Vector3 item in path)
        {
            mPath.Add(item);
        }
    }
}

public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }
}
