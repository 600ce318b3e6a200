/*
 * Keeps a static handle to the gift-sending popup behaviour and hooks up its close button. Awake
 * stores the instance, so getInstance returns null before any Awake and the most recently awoken
 * popup afterwards. Start connects the cross button to OnCrossButtonClick, whose body is empty.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_SendGiftPopup : MonoBehaviour {

	//All iGUI members/elements of Prefab is tagged with HideInInspector attributes
	[UnityEngine.HideInInspector]
	public iGUIPanel sendGiftPopup;
	[UnityEngine.HideInInspector]
	public iGUIButton sendGiftCrossButton;
	[UnityEngine.HideInInspector]
	public iGUIButton giftNextButton;
	[UnityEngine.HideInInspector]
	public iGUIButton giftNextPageButton;
	[UnityEngine.HideInInspector]
	public iGUIButton giftPrevButton;
	[UnityEngine.HideInInspector]
	public iGUIButton giftPrevPageButton;
	[UnityEngine.HideInInspector]
	public iGUIScrollView giftSV;

	private static iGUISmartPrefab_SendGiftPopup instance;
	void Awake(){
		instance = this;
	}

	public static iGUISmartPrefab_SendGiftPopup getInstance(){
		return instance;
	}

	public void Start()
	{
		sendGiftCrossButton.clickCallback += OnCrossButtonClick;
	}

	public void OnCrossButtonClick(iGUIElement caller)
	{

	}
}
