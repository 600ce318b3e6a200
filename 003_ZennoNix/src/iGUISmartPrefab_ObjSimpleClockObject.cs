/*
 * Each Awake stores this component in a static field, which getInstance returns.
 */
using UnityEngine;

public class iGUISmartPrefab_ObjSimpleClockObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjSimpleClockObject instance;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ObjSimpleClockObject getInstance()
	{
		return instance;
	}
}
