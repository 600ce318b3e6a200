/*
 * Each Awake stores this component in a static field, and getInstance returns it.
 */
using UnityEngine;

public class iGUISmartPrefab_ObjPlacePanelBlueObject : MonoBehaviour
{
	private static iGUISmartPrefab_ObjPlacePanelBlueObject instance;

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ObjPlacePanelBlueObject getInstance()
	{
		return instance;
	}
}
