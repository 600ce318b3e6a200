/*
 * Stores its instance on Awake for getInstance and loads the game simulator scene when button1 is
 * clicked.
 */
using ZennoNix.Common;
using UnityEngine;
using iGUI;

public class iGUICode_test : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_test.instance = this;
	}

	public static iGUICode_test getInstance()
	{
		return iGUICode_test.instance;
	}

	public void button1_Click(iGUIButton caller)
	{
		Application.LoadLevel("gameSimulatorScene");
	}

	private static iGUICode_test instance;

	[HideInInspector]
	public iGUIButton button1;
	[HideInInspector]
	public iGUIRoot root1;
}
