/*
 * getInstance yields whichever instance last ran Awake; each new Awake replaces the stored
 * reference.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonSaleObject
	: MonoBehaviour
{
	private static iGUISmartPrefab_ButtonSaleObject instance = null;
	public iGUISmartPrefab_ButtonSaleObject(){}

	private void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_ButtonSaleObject getInstance()
	{
		return instance;
	}
}
