/*
 * Reuses UI_SmallMap's behaviour; its Show only forwards to the base.
 */
using UnityEngine;
using Msg;

public class UI_SmallMap1 : UI_SmallMap
{
    public static UI_SmallMap1 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}
