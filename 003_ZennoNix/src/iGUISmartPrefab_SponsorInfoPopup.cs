/*
 * Runs a sponsor info dialog that shows the sponsor's name and portrait above a horizontal strip
 * of unlocked items. Init creates the item list and wires the buttons, so it must run before
 * AddItems. The close and continue buttons raise Dismissed and ShareOrContinue. The prev and next
 * buttons page the strip by up to three items, with three items visible at a time. When there are
 * no items, the strip is removed and the popup shrinks by its height. SetShareStyle switches the
 * continue button and title to share wording.
 */
using System;
using iGUI;
using System.Collections.Generic;
using UnityEngine;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_SponsorInfoPopup : SmartObjectBase, IDialog
{
	/// <summary>
	/// Carries the title and image for one unlocked item passed to AddItems.
	/// </summary>
	public class SponsoredItem
	{
		public string Title;
		public Asset Image;

		public SponsoredItem(string title, Asset image)
		{
			Title = title;
			Image = image;
		}
	}

	#region Editor variables

	[HideInInspector]
	public iGUIImage image1;
	[HideInInspector]
	public iGUIPanel sponsorInfoPopup;
	[HideInInspector]
	public iGUIButton nextButton;
	[HideInInspector]
	public iGUIButton prevButton;
	[HideInInspector]
	public iGUIButton sponsorContinueButton;
	[HideInInspector]
	public iGUIButton sponsorCrossButton;
	[HideInInspector]
	public iGUIScrollView gizmoUnlockedItems;
	[HideInInspector]
	public iGUIContainer imageSponsorPortrait;
	[HideInInspector]
	public iGUILabel labelSponsorName;
	[HideInInspector]
	public iGUILabel labelContinueButton;
	[HideInInspector]
	public iGUIImage ImageUnlocked;
	[HideInInspector]
	public iGUIContainer buttonBigBlueContainer;

	#endregion

	public event Action<IDialog> Dismissed;
	public event Action<IDialog> ShareOrContinue;

	#region SmartObject implementation

	/// <summary>
	/// Holds the index of the leftmost visible item, which ranges from 0 to Count - 3.
	/// </summary>
	int m_scrollPosition = 0;
	const int _distanceBetweenObjects = 0;
	List<SmartPrefab<iGUISmartPrefab_ItemObject>> m_itemObjects;

	/// <summary>
	/// Holds the pixel width of one strip slot, recomputed in UpdateObjectsPositions from the item
	/// width.
	/// </summary>
	private int m_scrollStep = 92;

	#region IDialog implementation

	public iGUIElement GetRootElement()
	{
		return sponsorInfoPopup;
	}

	#endregion

	#region IDialog implementation

	public void OnShow()
	{
	}

	public void OnHide()
	{
	}

	#endregion

	protected override void Init()
	{
		m_itemObjects = new List<SmartPrefab<iGUISmartPrefab_ItemObject>>();

		sponsorContinueButton.clickCallback += OnSponsorContinueButton;
		sponsorCrossButton.clickCallback += OnCrossButtonClick;
		prevButton.clickCallback += OnUpButtonClick;
		nextButton.clickCallback += OnDownButtonClick;
		
		UpdateScrollButtonsVisibility ();
	}

	private void OnSponsorContinueButton(iGUIElement caller)
	{
		if (ShareOrContinue != null) {
			ShareOrContinue (this);
		}
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	private void OnCrossButtonClick(iGUIElement caller)
	{
		if (Dismissed != null) {
			Dismissed(this);
		}
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
	
	/// <summary>
	/// Steps back three items but stops at zero: position 5 goes to 2, and position 2 goes to 0.
	/// </summary>
	private void OnUpButtonClick(iGUIElement caller)
	{
		if (m_scrollPosition > 0) {
			if (m_scrollPosition == 1) {
				--m_scrollPosition;
			} else if (m_scrollPosition == 2) {
				m_scrollPosition -= 2;
			} else {
				m_scrollPosition -= 3;
			}

			ScrollToCurrentObjectIndex ();
		}

		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
	
	private void OnDownButtonClick(iGUIElement caller)
	{
		// Steps forward three items but stops at Count - 3. With 7 items, position 0 goes to 3,
		// and position 3 goes to 4, the last start that still shows three items.
		if (m_scrollPosition < m_itemObjects.Count - 3) {
			if (m_scrollPosition == m_itemObjects.Count - 4) {
				++m_scrollPosition;
			} else if (m_scrollPosition == m_itemObjects.Count - 5) {
				m_scrollPosition += 2;
			} else {
				m_scrollPosition += 3;
			}

			ScrollToCurrentObjectIndex ();
		}

		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	void ScrollToCurrentObjectIndex ()
	{
		var p = gizmoUnlockedItems.scrollPosition;
		// Converts the item index to pixels: index 3 with a 92-pixel step scrolls to x = 276.
		p.x = m_scrollPosition*m_scrollStep;
		gizmoUnlockedItems.scrollTo (p, 0.01f);

		UpdateScrollButtonsVisibility (p.x);
	}

	void UpdateScrollButtonsVisibility ()
	{
		UpdateScrollButtonsVisibility (gizmoUnlockedItems.scrollPosition.x);
	}

	/// <summary>
	/// With fewer than four items, everything fits, so both buttons are hidden. Otherwise each
	/// button goes passive at its end of the range.
	/// </summary>
	void UpdateScrollButtonsVisibility (float x)
	{
		if ((m_itemObjects.Count) < 4) {
			prevButton.enabled = false;
			nextButton.enabled = false;
		} else {
			prevButton.enabled = true;
			nextButton.enabled = true;
			
			if (m_scrollPosition == 0) {
				prevButton.passive = true;
				nextButton.passive = false;
			} else if (m_scrollPosition >= m_itemObjects.Count - 3) {
				prevButton.passive = false;
				nextButton.passive = true;
			} else {
				prevButton.passive = false;
				nextButton.passive = false;
			}
		}
	}

	void UpdateObjectsPositions()
	{
		int obj_cnt = 0;
		gizmoUnlockedItems.areaWidth = 0f;
		foreach (var itemObject in m_itemObjects) {
			
			// Requests the full layout for all items and takes the slot for this item's index. Y
			// is forced to 0 so that items line up along the strip.
			Rect r = GUIHelper.GetPositionFromGizmo(gizmoUnlockedItems, itemObject.GuiElement, m_itemObjects.Count, _distanceBetweenObjects, true, false)[obj_cnt++];
			r.y = 0f;
			itemObject.GuiElement.setPositionAndSize(r);
			
			// The step is taken from each item in turn, so the last item's width wins. Five
			// 92-pixel items give an area width of 460.
			m_scrollStep = (int)(_distanceBetweenObjects + itemObject.GuiElement.rect.width);
			
			gizmoUnlockedItems.areaWidth += m_scrollStep;
		}

		UpdateScrollButtonsVisibility();
	}

	public void SetInfo(string name, Asset picture)
	{
		labelSponsorName.label.text = name;

		// Each call creates a new proxy on the portrait container.
		var proxy = iGUIImageProxy.CreateImageProxy(imageSponsorPortrait);
		proxy.LoadImageFromAsset (picture, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
	}

	public void AddItems(SponsoredItem[] items)
	{
		// A null array throws here. An empty array collapses the strip and hides the scroll
		// buttons instead.
		if (items.Length > 0) {
			foreach (var sponsoredItem in items) {
				var itemObject = SmartPrefab<iGUISmartPrefab_ItemObject>.Create(gizmoUnlockedItems);
				itemObject.Script.SetBackColor (iGUISmartPrefab_ItemObject.BackColor.Yellow);
				itemObject.Script.SetItemImage (sponsoredItem.Image);
				itemObject.Script.SetItemName (sponsoredItem.Title);
				
				m_itemObjects.Add (itemObject);
			}

			UpdateObjectsPositions ();

		} else {
			ImageUnlocked.enabled = false;

			var r = sponsorInfoPopup.getAbsoluteRect();
			r.height -= gizmoUnlockedItems.rect.height;
			sponsorInfoPopup.setPositionAndSize(r);

			// Moves the button container up by the removed strip height, then converts the point
			// into the popup's client coordinates.
			var handPos = new Vector2(buttonBigBlueContainer.rect.x,
			                          buttonBigBlueContainer.rect.y - gizmoUnlockedItems.rect.height);
			buttonBigBlueContainer.setPosition(sponsorInfoPopup.PointToClient(handPos));

			prevButton.enabled = false;
			nextButton.enabled = false;
		}
	}

	public void SetShareStyle()
	{
		labelContinueButton.label.text = _shareLabel;
		sponsorInfoPopup.label.text = _screenShareTitle;

		ImageUnlocked.image = Resources.Load("label_unlocked", typeof (Texture2D)) as Texture2D;
	}

	#endregion

	private const string _shareLabel = "share";
	private const string _screenShareTitle = "New Sponsor";
	
}
