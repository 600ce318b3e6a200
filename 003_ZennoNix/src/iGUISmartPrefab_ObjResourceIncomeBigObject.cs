/*
 * Each Awake overwrites a static field with this component, which getInstance then returns.
 */
using UnityEngine;

public class iGUISmartPrefab_ObjResourceIncomeBigObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjResourceIncomeBigObject instance;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ObjResourceIncomeBigObject getInstance()
	{
		return instance;
	}
}
