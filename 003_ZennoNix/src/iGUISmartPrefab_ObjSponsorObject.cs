/*
 * A sponsor tile that shows a name and portrait and stores the sponsor id and required reputation.
 * When its button is pressed, it raises Clicked with itself as the sender, so listeners can read
 * SponsorID and ReputationNeeded from it.
 */
using ZennoNix.Catalog.XMLModel;
using iGUI;
using UnityEngine;

public class iGUISmartPrefab_ObjSponsorObject : SmartObjectBase, IDialog
{
	public enum Hint
	{
		New = 0,
		None = 1
	}

	[HideInInspector]
	public iGUIImage image1;

	[HideInInspector]
	public iGUIPanel objSponsorObjectPanel;

	[HideInInspector]
	public iGUIButton button;

	[HideInInspector]
	public iGUIContainer imagePortrait;

	[HideInInspector]
	public iGUILabel labelName;

	[HideInInspector]
	public iGUIPanel panelHelpOrange;

	public string SponsorID { get; private set; }

	public float ReputationNeeded { get; private set; }

	public event SmartObjectEventHandler Clicked;

	protected override void Init()
	{
		// The click subscription is the only setup here. Clicked stays silent when nobody is
		// subscribed.
		button.clickCallback += OnButtonClick;
	}

	private void OnButtonClick(iGUIElement caller)
	{
		if (this.Clicked != null)
		{
			this.Clicked(this);
		}
	}

	public iGUIElement GetRootElement()
	{
		return objSponsorObjectPanel;
	}

	public void OnShow()
	{
	}

	public void OnHide()
	{
	}

	public void SetInfo(string name, Asset picture, string sponsorID, float reputationNeeded)
	{
		SponsorID = sponsorID;
		ReputationNeeded = reputationNeeded;
		labelName.label.text = name;
		// Each call creates a new image proxy on the portrait container, and the picture is
		// centred and not scaled.
		iGUIImageProxy portraitImageProxy = iGUIImageProxy.CreateImageProxy(imagePortrait);
		portraitImageProxy.LoadImageFromAsset(picture, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
	}

	/// <summary>
	/// New shows the orange hint panel and None hides it.
	/// </summary>
	public void SetHint(Hint hint)
	{
		if (hint == Hint.None)
		{
			panelHelpOrange.enabled = false;
		}
		else if (hint == Hint.New)
		{
			panelHelpOrange.enabled = true;
		}
	}
}
