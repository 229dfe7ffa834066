/*
 * Declares eight subclasses of UI_SmallMap, numbered 2 to 9. Each adds only a static instance
 * field typed to itself and a Show override that passes straight to the base class. Static fields
 * belong to the class that declares them, so each subclass has its own instance slot and separate
 * map panels can be reached independently. Showing or hiding any of them runs exactly the
 * UI_SmallMap logic.
 */
using UnityEngine;

public class UI_SmallMap2 : UI_SmallMap
{
    public static UI_SmallMap2 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}

public class UI_SmallMap3 : UI_SmallMap
{
    public static UI_SmallMap3 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}

public class UI_SmallMap4 : UI_SmallMap
{
    public static UI_SmallMap4 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}

public class UI_SmallMap5 : UI_SmallMap
{
    public static UI_SmallMap5 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}

public class UI_SmallMap6 : UI_SmallMap
{
    public static UI_SmallMap6 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}

public class UI_SmallMap7 : UI_SmallMap
{
    public static UI_SmallMap7 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}

public class UI_SmallMap8 : UI_SmallMap
{
    public static UI_SmallMap8 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }
}

public class UI_SmallMap9 : UI_SmallMap
{
    public static UI_SmallMap9 instance;

    public override void Show(bool bshow)
    {
        base.Show(bshow);
    }

}
