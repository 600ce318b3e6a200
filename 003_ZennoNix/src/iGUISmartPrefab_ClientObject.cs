/*
 * Client slot that shows either a waiting state with a progress icon or a ready state with a
 * portrait and a click handler. SetWaitingClient hides the portrait, shows the icon and drops the
 * handler; SetReadyClient hides the icon, loads the portrait and installs a single handler. Init
 * starts the slot in the waiting state at 0%.
 */
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_ClientObject
	: SmartObjectBase, IDialog
{
	[HideInInspector] public iGUIPanel clientContainer = null;
	[HideInInspector] public iGUIImageProxy imagePortrait = null;
	[HideInInspector] public iGUIImage imagePorogress = null;
	[HideInInspector] public iGUIContainer imageSatin = null;
	[HideInInspector] public iGUIButton Button = null;

	public enum ClientProgressValues
	{
		PR_0, 
		PR_25, 
		PR_50,
		PR_75, 
		PR_100
	}

	public bool IsClientReady;

	private int m_qcCount;

	/// <summary>
	/// Ordered to match ClientProgressValues, since SetProgress indexes this array by the enum's
	/// integer value.
	/// </summary>
	private string[] _progressIcons = 
	{
		"object_quest_progress_0",
		"object_quest_progress_25",
		"object_quest_progress_50",
		"object_quest_progress_75",
		"object_quest_progress_100"
	};

    public iGUIElement GetRootElement()
	{
		return clientContainer;
	}
	
	public void OnShow()
	{
		
	}

	public void OnHide()
	{
		
	}

	protected override void Init()
	{
		SetWaitingClient(ClientProgressValues.PR_0);

		Button.clickCallback += OnButtonClick;
	}

	void OnButtonClick(iGUIElement caller)
	{
		// Clicks in the waiting state do nothing, because the callback is null there.
		if (this.clickCallback != null)
		{
			this.clickCallback ();
		}
	}

	public void SetProgress(ClientProgressValues progress)
	{
		imagePorogress.enabled = true;
		
		imagePorogress.image = 
			Resources.Load(_progressIcons[(int)progress], typeof(Texture2D)) 
			as Texture2D;
	}

	private event System.Action clickCallback;
	
	public void SetReadyClient(Asset picture, System.Action clicked)
	{
		imagePorogress.enabled = false;
		SetPicture(picture);

		// Cleared first so that only the newest callback fires on click.
		clickCallback = null;
		clickCallback += clicked;

		IsClientReady = true;
	}

	public void SetWaitingClient(ClientProgressValues progress)
	{
		HidePicture();
		SetProgress(progress);

		clickCallback = null;

		IsClientReady = false;
	}

	public void ReleaseButtonClickCallback()
	{
		clickCallback = null;
	}
	
	private void SetPicture(Asset picture)
	{
		imagePortrait.enabled = true;
		imagePortrait.LoadImageFromAsset(picture, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
	}
	
	private void HidePicture()
	{
		imagePortrait.enabled = false;
	}
}
