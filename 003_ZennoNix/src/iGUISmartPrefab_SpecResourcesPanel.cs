/*
 * Drives a resource panel that shows a reputation count, an optional sponsor portrait and an
 * attraction level with its progress bar. Init builds the attraction image proxy and hides the
 * sponsor portrait. SetAttractionLevel sets the bar's range and SetAttraction fills it, so calling
 * them in that order keeps the value inside the current range. Clicks on the sponsors button are
 * forwarded through the sponsorClicked event.
 */
using System;
using iGUI;
using UnityEngine;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_SpecResourcesPanel : SmartObjectBase
{
	#region Editor variables

	[HideInInspector]
	public iGUILabel labelCountReputation;
	[HideInInspector]
	public iGUIPanel objReputationObjectPanel;
	[HideInInspector]
	public iGUIImage imageResourceReputation;
	[HideInInspector]
	public iGUIImageProxy containerPortraitReputation;
	[HideInInspector]
	public iGUIButton sponsorsButton;

	[HideInInspector]
	public iGUIProgressBar progressAttr;
	[HideInInspector]
	public iGUILabel labelLevelAttr;
	[HideInInspector]
	public iGUILabel labelCountAttr;
	[HideInInspector]
	public iGUIPanel objResourcePanelAttrObjectPanel;
	[HideInInspector]
	public iGUIContainer imageResourceAttr;


	[HideInInspector]
	public iGUIContainer specResourcesContainer;
	[HideInInspector]
	public iGUIPanel reputationPanel;
	[HideInInspector]
	public iGUIImage overlayPanel;
	[HideInInspector]
	public iGUIContainer sponsorPanel;

	#endregion

	#region SmartObject methods

	protected override void Init()
	{
		// The proxy has to exist before SetAttractionLevel loads a picture into it, so this panel
		// must be initialised before any level is set.
		m_imageResourceAttrProxy = iGUIImageProxy.CreateImageProxy(imageResourceAttr);
		HideSponsorPortrait();
		sponsorsButton.clickCallback += OnSponsorsButtonClick;
	}

	private void OnSponsorsButtonClick(iGUIElement caller)
	{
		if (sponsorClicked != null) {
			sponsorClicked();
		}

		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	#endregion

	#region Public methods

	/// <summary>
	/// If the panel has no sponsor container, nothing is shown and the reputation panel is not
	/// moved.
	/// </summary>
	public void SetSponsorPortrait(Asset picture)
	{
		if (sponsorPanel == null) {
			return;
		}
		
		sponsorPanel.enabled = true;
		
		// Moves the reputation panel to Y 1 while the portrait is visible; HideSponsorPortrait
		// puts it back at 0.
		reputationPanel.setY(1);
		containerPortraitReputation.LoadImageFromAsset (picture, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
	}

	public void HideSponsorPortrait()
	{
		if (sponsorPanel == null) {
			return;
		}

		sponsorPanel.enabled = false;

		reputationPanel.setY(0);
	}

	public void SetReputation(int reputation)
	{
		labelCountReputation.label.text = reputation.ToString();
	}

	public void SetAttractionLevel (int level, int levelMinValue, int levelMaxValue, Asset picture)
	{
		progressAttr.min = levelMinValue;
		// A max of -1 marks a level with no upper bound, so the bar gets a one-unit range instead:
		// min 50 with max -1 gives a range of 50 to 51.
		if (levelMaxValue != -1) {
			progressAttr.max = levelMaxValue;
		} else {
			progressAttr.max = levelMinValue + 1;
		}

		labelLevelAttr.label.text = level.ToString();
		m_imageResourceAttrProxy.LoadImageFromAsset (picture, iGUIImageProxy.AnchorPosition.TopLeft, iGUIImageProxy.ScaleMode.NoScale);
	}

	public void SetAttraction(int attraction)
	{
		labelCountAttr.label.text = attraction.ToString();
		progressAttr.value = attraction;
	}

	#endregion

	#region Event Handlers

	public event Action sponsorClicked;
	#endregion

	#region Private Fields

	private iGUIImageProxy m_imageResourceAttrProxy;

	#endregion
}
