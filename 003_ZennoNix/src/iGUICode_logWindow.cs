/*
 * Stores its instance on Awake for getInstance and loads the game simulator scene when button1 is
 * clicked.
 */
using ZennoNix.Common;
using UnityEngine;
using iGUI;

public class iGUICode_logWindow : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_logWindow.instance = this;
	}

	public static iGUICode_logWindow getInstance()
	{
		return iGUICode_logWindow.instance;
	}

	public void button1_Click(iGUIButton caller)
	{
		Application.LoadLevel("gameSimulatorScene");
	}

	private static iGUICode_logWindow instance;

	[HideInInspector]
	public iGUIButton button1;
	[HideInInspector]
	public iGUIRoot root1;
}
