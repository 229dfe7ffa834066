/*
 * Panel with no behavior of its own; both hooks are empty.
 */
using UnityEngine;

public class UI_carElement : CRBaseUI
{

    public override void OnStart()
    {
    }

    void Update()
    {

    }
}
