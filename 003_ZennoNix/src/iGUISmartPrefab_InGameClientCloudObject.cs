//
// THIS FILE IS AUTO-GENERATE BY IGUI EDITOR.
// MODIFICATIONS TO THIS FILE RUN THE RISK OF BEING OVER-WRITTEN AT ANY TIME.
//
using UnityEngine;
using iGUI;
using ZennoNix;

/// <summary>
/// Static access to the most recently woken instance.
/// </summary>
public class iGUISmartPrefab_InGameClientCloudObject : MonoBehaviour {

#region HIDE_SMART_PREFAB
#endregion
	
#region attributes
	private static iGUISmartPrefab_InGameClientCloudObject instance;

#endregion

	/// <summary>
	/// A later instance overwrites the reference, and getInstance returns null until one has woken.
	/// </summary>
	private void Awake() {
		iGUISmartPrefab_InGameClientCloudObject.instance = this;
	}

	public static iGUISmartPrefab_InGameClientCloudObject getInstance()
	{
		return iGUISmartPrefab_InGameClientCloudObject.instance;
		
	}
}
