/*
 * Shows the version log panel and records the player's choice about version tips. Awake finds the
 * child widgets by path, so they must exist before Show is called or a click arrives.
 */
using UnityEngine;

public class UI_Update : MonoBehaviour
{
    public static UI_Update instance;

    private UILabel content;
    private UIToggle toggle;
    private GameObject node;
    private void Awake()
    {
        instance = this;
        content = transform.Find("node/ScrollView/noticeInfo").GetComponent<UILabel>();
        toggle = transform.Find("node/Panel01/Toggle").GetComponent<UIToggle>();
        node = transform.Find("node").gameObject;
    }

    public void Show(bool bshow)
    {
        if (bshow)
        {
            // With an empty log the panel is left as it was, neither shown nor hidden.
            if (CheckVersion.versionLog != string.Empty)
            {
                content.text = CheckVersion.versionLog;
                NGUITools.SetActive(node, true);
            }
        }
        else
        {
            NGUITools.SetActive(node, false);
        }
    }

    public void onButtonClick(GameObject go)
    {
        if (go.name == "btnYES1")
        {
            NGUITools.SetActive(node, false);
        }
        else if (go.name == "Toggle")
        {
             CRPlayerPrefs.instance.setVersionTip(!toggle.value);
        }   
    }
}
