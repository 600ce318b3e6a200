/*
 * Awake stores this component in a static field, and getInstance returns it.
 */
using UnityEngine;

public class iGUISmartPrefab_ObjTaskObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjTaskObject instance;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ObjTaskObject getInstance()
	{
		return instance;
	}
}
