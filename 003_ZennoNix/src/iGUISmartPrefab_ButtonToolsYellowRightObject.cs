/*
 * getInstance returns the instance whose Awake ran most recently; the static field stays null
 * until the first Awake.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonToolsYellowRightObject
	: MonoBehaviour
{
    private static iGUISmartPrefab_ButtonToolsYellowRightObject instance = null;
	public iGUISmartPrefab_ButtonToolsYellowRightObject(){}

	private void Awake()
    {
        instance = this;
    }

    public static iGUISmartPrefab_ButtonToolsYellowRightObject getInstance()
    {
        return instance;
    }
}
