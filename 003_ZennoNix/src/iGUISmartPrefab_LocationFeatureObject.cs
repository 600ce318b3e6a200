/*
 * Feature tile whose name, description, icon and optional countdown are set by its owner. Init
 * hides the timer, the clock and the help panel, and clicking the background toggles the help
 * panel. The icon proxy is created on the first SetFeatureImage call and reused afterwards. The
 * last path is remembered so the same image is not loaded again.
 */
using System;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using UnityEngine;

public class iGUISmartPrefab_LocationFeatureObject : SmartObjectBase
{
	[HideInInspector] public iGUIContainer locationFeature;
	[HideInInspector] public iGUIContainer featureIconContainer;
	[HideInInspector] public iGUIPanel helpPanel;
	[HideInInspector] public iGUILabel featureNameLabel;
	[HideInInspector] public iGUILabel paramsLabel;
	[HideInInspector] public iGUIImage clockIcon;
	[HideInInspector] public iGUILabel timeLabel;
	[HideInInspector] public iGUIImage bgImage;

	iGUIImageProxy icon = null;
    /// <summary>
    /// Path of the image currently shown. It is null until the first image is set, so a first call
    /// with a non-null path always loads.
    /// </summary>
    string assetPath;


    public iGUIElement GetRootElement()
    {
        return locationFeature;
    }

    public void Show()
    {
        locationFeature.enabled = true;
    }

    public void Hide()
    {
        locationFeature.enabled = false;
    }

	protected override void Init()
	{
		timeLabel.enabled = false;
		clockIcon.enabled = false;
		helpPanel.enabled = false;

		bgImage.clickCallback += OnShowInfoPanel;
	}

	private void OnShowInfoPanel(iGUIElement caller)
	{
		helpPanel.enabled = !helpPanel.enabled;
	}

	public void SetFeatureName(string featureName)
	{
		featureNameLabel.label.text = featureName;
	}

	public void SetFeatureDescription(string featureDescription)
	{
		paramsLabel.label.text = featureDescription;
	}

	public void SetFeatureImage(Asset image)
	{
		if (!image.Path.Equals(assetPath))
		{
			if (icon == null)
			{
				icon = iGUIImageProxy.CreateImageProxyFromAsset(image, featureIconContainer, iGUIImageProxy.AnchorPosition.TopLeft, iGUIImageProxy.ScaleMode.ScaleToFit);
			}
			else
			{
				icon.LoadImageFromAsset(image, iGUIImageProxy.AnchorPosition.TopLeft, iGUIImageProxy.ScaleMode.ScaleToFit);
			}
			assetPath = image.Path;
		}
	}


	public void SetCountdownTimer(TimeSpan countDown)
	{
		timeLabel.enabled = true;
		clockIcon.enabled = true;


		// Only Minutes and Seconds are formatted, so hours are not shown: 1h 2m 5s displays
		// "2:05".
		timeLabel.label.text = string.Format("{0:d}:{1:d2}", countDown.Minutes, countDown.Seconds);
	}
}
