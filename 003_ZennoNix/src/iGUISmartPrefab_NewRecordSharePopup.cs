/*
 * Holds references to the new-record popup's panel, buttons, labels and building gizmo container.
 * A static field stores the most recently awakened instance for getInstance, and Start attaches
 * OnCrossButtonClick to newRecordButton's click callback.
 */
using UnityEngine;

using iGUI;

using ZennoNix;
using ZennoNix.UserProfile;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_NewRecordSharePopup : MonoBehaviour
{
	[HideInInspector]
	public iGUIPanel newRecordSharePopup;

	[HideInInspector]
	public iGUIButton newRecordButton;

	[HideInInspector]
	public iGUIButton newRecordShareButton;

	[HideInInspector]
	public iGUILabel newRecordPointsLabel;

	[HideInInspector]
	public iGUILabel newRecordOwnerLabel;

	[HideInInspector]
	public iGUIContainer newRecordBuildingGizmo;

	private static iGUISmartPrefab_NewRecordSharePopup instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_NewRecordSharePopup getInstance()
	{
		return instance;
	}

	// Use this for initialization
	public void Start()
	{
		newRecordButton.clickCallback += OnCrossButtonClick;
	}

	public void OnCrossButtonClick(iGUIElement caller)
	{
	}
}
