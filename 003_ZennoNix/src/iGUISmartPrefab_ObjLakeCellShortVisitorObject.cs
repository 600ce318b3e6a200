/*
 * Each Awake overwrites a static field with this component, which getInstance then returns.
 */
using UnityEngine;

public class iGUISmartPrefab_ObjLakeCellShortVisitorObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjLakeCellShortVisitorObject instance;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ObjLakeCellShortVisitorObject getInstance()
	{
		return instance;
	}
}
