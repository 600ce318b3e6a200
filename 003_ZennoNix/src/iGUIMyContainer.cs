/*
 * Container that paints a box behind its items on each draw, using a style copied with
 * getCopyStyle("panel", "window") in onCreate.
 */
using UnityEngine;
using iGUI;

public class iGUIMyContainer : iGUICustomContainer
{
    public GUIStyle style;


    public override void onCreate()
    {
        base.onCreate();

        style = getCopyStyle("panel", "window");
    }


    protected override void beforeInitItems()
    {
    }
    protected override void afterInitItems()
    {
    }
    protected override void beforeDrawItems()
    {
        GUI.Box(rect, label, style);        
    }
    protected override void afterDrawItems()
    {
    }
}
