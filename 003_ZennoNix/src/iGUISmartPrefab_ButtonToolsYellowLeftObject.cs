/*
 * A static field records the instance on Awake, so getInstance gives the latest awakened one, or
 * null until some instance awakens.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonToolsYellowLeftObject
	: MonoBehaviour
{
    private static iGUISmartPrefab_ButtonToolsYellowLeftObject instance = null;
  
    public iGUISmartPrefab_ButtonToolsYellowLeftObject() {}
    
	private void Awake()
    {
        instance = this;
    }

    public static iGUISmartPrefab_ButtonToolsYellowLeftObject getInstance()
    {
        return instance;
    }
}
