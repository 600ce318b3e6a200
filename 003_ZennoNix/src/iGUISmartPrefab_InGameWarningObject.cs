//
// THIS FILE IS AUTO-GENERATE BY IGUI EDITOR.
// MODIFICATIONS TO THIS FILE RUN THE RISK OF BEING OVER-WRITTEN AT ANY TIME.
//
using UnityEngine;
using iGUI;
using ZennoNix;

/// <summary>
/// Static access to the most recently woken warning holder.
/// </summary>
public class iGUISmartPrefab_InGameWarningObject : MonoBehaviour {
	#region HIDE_SMART_PREFAB
	[HideInInspector]
	public iGUIPanel inGameWarningContainer;

	[HideInInspector]
	public iGUILabel timeLabel;
	#endregion

    private static iGUISmartPrefab_InGameWarningObject instance;

    /// <summary>
    /// getInstance returns null until Awake has run.
    /// </summary>
    private void Awake() {
        instance = this;
    }
    
    public static iGUISmartPrefab_InGameWarningObject getInstance()
    {
        return instance;
        
    }

	public void Start () {
	}
}
