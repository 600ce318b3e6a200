/*
 * Holds the widget references for the record popup and, like the record cell, publishes the last
 * awakened instance through getInstance. Start hooks the cross button to OnCrossButtonClick, whose
 * body is empty.
 */
using UnityEngine;

public class iGUISmartPrefab_RecordPopup : MonoBehaviour
{
	//unity editable fields
	// ReSharper disable InconsistentNaming
	#region Unity editable fields
	[HideInInspector]
	public iGUI.iGUIPanel recordPopup = null;
	[HideInInspector]
	public iGUI.iGUILabel recordOwnerLabel = null;
	[HideInInspector]
	public iGUI.iGUILabel recordPrizeLabel = null;
	[HideInInspector]
	public iGUI.iGUIButton recordCrossButton = null;
	[HideInInspector]
	public iGUI.iGUIContainer recordCupIcon = null;
	[HideInInspector]
	public iGUI.iGUIContainer recordButtonGizmo = null;
	[HideInInspector]
	public iGUI.iGUIContainer recordPrizeGizmo = null;
	[HideInInspector]
	public iGUI.iGUIContainer recordTermsGizmo = null;
	[HideInInspector]
	public iGUI.iGUIContainer recordTimerGizmo = null;
	[HideInInspector]
	public iGUI.iGUIScrollView recordScoresSV = null;
	#endregion

	private static iGUISmartPrefab_RecordPopup instance;

	void Awake()
	{
		instance = this;
	}

	public static iGUISmartPrefab_RecordPopup getInstance()
	{
		return instance;
	}

	// Use this for initialization
	public void Start()
	{
		// Start runs once per instance after Awake, so the handler is added a single time. Using
		// += keeps any handlers attached elsewhere.
		recordCrossButton.clickCallback += OnCrossButtonClick;
	}

	public void OnCrossButtonClick(iGUI.iGUIElement caller)
	{

	}
}
