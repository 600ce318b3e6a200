/*
 * Each Awake overwrites a static field with this component, which getInstance then returns.
 */
using UnityEngine;

public class iGUISmartPrefab_ObjSimpleClockShortObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjSimpleClockShortObject instance;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ObjSimpleClockShortObject getInstance()
	{
		return instance;
	}
}
