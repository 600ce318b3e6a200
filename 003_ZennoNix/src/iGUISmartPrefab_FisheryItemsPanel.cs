/*
 * Belt panel showing the current rod, reel and bait images, the bait count, and buttons that
 * switch baits. Each image slot keeps its proxy and last asset path, so repeated calls with the
 * same asset do no reload. The bait buttons are enabled only when interactions and bait changes
 * are both allowed, and small screens hide the rod and reel panels and the previous/next pair.
 */
using System;
using iGUI;
using UnityEngine;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;

[iGUIRegisterPrefab("Prefabs/iGUI/iGUIPrefab_FisheryItemsPanel", instanceLimit = 1)]

public class iGUISmartPrefab_FisheryItemsPanel : SmartObjectBase {

    [HideInInspector]
    public iGUI.iGUIContainer itemsPanel;
    [HideInInspector]
    public iGUI.iGUIContainer buttonBlueLeftObjectContainer;
    [HideInInspector]
    public iGUI.iGUIContainer buttonBlueRightContainer;
    [HideInInspector]
    public iGUI.iGUIContainer beltReelSlot;
    [HideInInspector]
    public iGUI.iGUIContainer beltRodSlot;
    [HideInInspector]
    public iGUI.iGUIContainer beltLureSlot;
    [HideInInspector]
    public iGUI.iGUILabel beltLureCountLabel;
    [HideInInspector]
    public iGUI.iGUIButton nextButton;
    [HideInInspector]
    public iGUI.iGUIButton prevButton;
    [HideInInspector]
    public iGUI.iGUIButton nextButton2;
	[HideInInspector]
	public iGUI.iGUIPanel reelPanel;
	[HideInInspector]
	public iGUI.iGUIPanel rodPanel;

	private iGUIImageProxy m_rodImage;
	private iGUIImageProxy m_reelImage;
	private iGUIImageProxy m_baitImage;

	string m_prevRodAssetPath;
	string m_prevReelAssetPath;
	string m_prevBaitAssetPath;

	/// <summary>
	/// These three flags are combined in checkEnableBaitChangeButtons. Every setter re-evaluates
	/// them, so the order of calls does not matter.
	/// </summary>
	private bool interactionsEnabled = false;
	private bool baitChangeEnabled = false;

	private bool isSmall = false;
    
    protected override void Init() {

    }

	/// <summary>
	/// x is set to 0.252 whether a_isSmall is true or false. Only the rod and reel panels depend on
	/// the flag.
	/// </summary>
	public void SetSmallScreen(bool a_isSmall) {
		isSmall = a_isSmall;
		reelPanel.enabled = !isSmall;
		rodPanel.enabled = !isSmall;

		var rect = itemsPanel.positionAndSize;
		rect.x = 0.252f;
		itemsPanel.setPositionAndSize(rect);

		checkEnableBaitChangeButtons();

	}

	public void SetInteractionsEnabled(bool enabled) {
		this.interactionsEnabled = enabled;
		checkEnableBaitChangeButtons();
	}

	public void SetBaitChangeEnabled(bool enabled) {
		this.baitChangeEnabled = enabled;
		checkEnableBaitChangeButtons();
	}

	/// <summary>
	/// nextButton2 ignores isSmall, so it stays as the only bait switch on small screens.
	/// </summary>
	private void checkEnableBaitChangeButtons() {
		nextButton.enabled = interactionsEnabled && baitChangeEnabled && !isSmall;
		nextButton2.enabled = interactionsEnabled && baitChangeEnabled;
		prevButton.enabled = interactionsEnabled && baitChangeEnabled && !isSmall;
	}

	public void SetRodImage(Asset image) {
		CheckChangeImage(image, beltRodSlot, ref m_rodImage, ref m_prevRodAssetPath);
    }

	public void SetReelImage(Asset image) {
		CheckChangeImage(image, beltReelSlot, ref m_reelImage, ref m_prevReelAssetPath);
    }

	public void SetBaitImage(Asset image) {
		CheckChangeImage(image, beltLureSlot, ref m_baitImage, ref m_prevBaitAssetPath);
    }

	/// <summary>
	/// A null asset removes the proxy and clears the stored path. Otherwise the image reloads only
	/// when the path differs from the last one, creating the proxy on first use and reusing it
	/// afterwards.
	/// </summary>
	private void CheckChangeImage(Asset image, iGUIContainer slot, ref iGUIImageProxy imageProxy, ref string assetPath) {
		if (image == null) {
			slot.removeElement (imageProxy);
			imageProxy = null;
			assetPath = null;
		}
		else if (assetPath == null || !assetPath.Equals(image.Path)) {
			assetPath = image.Path;
			if (imageProxy == null) {
				imageProxy = iGUIImageProxy.CreateImageProxyFromAsset(image, slot, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFit);
			} else {
				imageProxy.LoadImageFromAsset(image, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFit);
			} 
			 
		}
	}

	public void SetBaitsCount(int lureCount) {
		beltLureCountLabel.label.text = lureCount.ToString();
    }

	/// <summary>
	/// Assignment replaces any earlier handlers rather than adding to them. Both next buttons share
	/// callbackNext.
	/// </summary>
	public void AddChangeLureCallbacks(iGUIEventCallback callbackNext, iGUIEventCallback callbackPrev) {
		nextButton.clickCallback = callbackNext;
		nextButton2.clickCallback = callbackNext;
		prevButton.clickCallback  = callbackPrev;

    }
}
