/*
 * Holds the messages popup's container, scroll view and close button. It exposes the most recently
 * awakened instance through a static getter, and Start attaches OnCrossButtonClick to the close
 * button's click callback.
 */
using UnityEngine;

using iGUI;

using ZennoNix;
using ZennoNix.UserProfile;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_MessagesPopup : MonoBehaviour
{
	[HideInInspector]
	public iGUIButton messagesCrossButton;


	[HideInInspector]
	public iGUIContainer messagesPopup;

	[HideInInspector]
	public iGUIScrollView messagesSV;

	private static iGUISmartPrefab_MessagesPopup instance;

	void Awake()
	{
		instance = this;
	}

	static public iGUISmartPrefab_MessagesPopup getInstance()
	{
		return instance;
	}

	// Use this for initialization
	public void Start()
	{
		messagesCrossButton.clickCallback += OnCrossButtonClick;
	}

	public void OnCrossButtonClick(iGUIElement caller)
	{
	}
}
