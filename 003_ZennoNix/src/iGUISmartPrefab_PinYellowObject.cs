/*
 * Awake records the latest instance in a static field, which getInstance returns, null before any
 * Awake.
 */
using IxleNor;
using iGUI;

public class iGUISmartPrefab_PinYellowObject : UnityEngine.MonoBehaviour
{	
	static iGUISmartPrefab_PinYellowObject instance;

	void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_PinYellowObject getInstance()
	{
		return instance;
	}
}
