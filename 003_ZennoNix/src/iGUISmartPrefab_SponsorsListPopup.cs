/*
 * Runs a popup listing sponsors in a horizontally scrolled view that pages three entries at a
 * time. Init creates the sponsor list and wires the close and scroll buttons, so it must run
 * before any AddSponsor call. Each added sponsor is created as a child object, subscribed for
 * clicks, and then the whole list is re-sorted and laid out again. A click on an entry clears its
 * hint and raises SponsorClicked with that sponsor's ID.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;

public class iGUISmartPrefab_SponsorsListPopup : SmartObjectBase, IDialog
{
	/// <summary>
	/// Bundles a sponsor's name, picture, ID and reputation for the public AddSponsor overloads.
	/// </summary>
	public class SponsorDescription
	{
		public string name;
		public Asset picture;
		public string sponsorID;
		public float reputation;

		public SponsorDescription(string name, Asset picture, string sponsorID, float reputation)
		{
			this.name = name;
			this.picture = picture;
			this.sponsorID = sponsorID;
			this.reputation = reputation;
		}
	}

	#region Editor variables
	[HideInInspector]
	public iGUIPanel sponsorsListPopup;
	[HideInInspector]
	public iGUIButton prevButton;
	[HideInInspector]
	public iGUIButton nextButton;
	[HideInInspector]
	public iGUIButton crossButton;
	[HideInInspector]
	public iGUIScrollView sponsorsSV;

	#endregion

	public event Action<IDialog> Dismissed;
	public event Action<IDialog, string> SponsorClicked;

	#region SmartObject implementation

	int m_scrollPosition = 0;
	/// <summary>
	/// Adds a 9-pixel gap after each entry, so a step is the entry width plus 9: an 83-pixel entry
	/// gives a step of 92.
	/// </summary>
	const int _distanceBetweenObjects = 9;

	List<SmartPrefab<iGUISmartPrefab_ObjSponsorObject>> m_sponsorObjects;

	private int m_scrollStep = 92;

	#region IDialog implementation

	public iGUIElement GetRootElement()
	{
		return sponsorsListPopup;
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
		m_sponsorObjects = new List<SmartPrefab<iGUISmartPrefab_ObjSponsorObject>>();
		crossButton.clickCallback += OnCrossButtonClick;
		prevButton.clickCallback += OnUpButtonClick;
		nextButton.clickCallback += OnDownButtonClick;

		UpdateScrollButtonsVisibility ();
	}

	private void OnCrossButtonClick(iGUIElement caller)
	{
		if (Dismissed != null) {
			Dismissed(this);
		}
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
	
	private void OnUpButtonClick(iGUIElement caller)
	{
		// Steps back three entries but stops at zero: position 4 goes to 1, and position 1 goes to
		// 0.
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
		// Steps forward three entries, stopping at Count - 3 so that three entries remain visible.
		// With 6 sponsors, position 0 goes to 3.
		if (m_scrollPosition < m_sponsorObjects.Count - 3) {
			if (m_scrollPosition == m_sponsorObjects.Count - 4) {
				++m_scrollPosition;
			} else if (m_scrollPosition == m_sponsorObjects.Count - 5) {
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
		var p = sponsorsSV.scrollPosition;
		p.x = m_scrollPosition*m_scrollStep;
		sponsorsSV.scrollTo (p, 0.01f);

		UpdateScrollButtonsVisibility (p.x);
	}

	void UpdateScrollButtonsVisibility ()
	{
		UpdateScrollButtonsVisibility (sponsorsSV.scrollPosition.x);
	}

	void UpdateScrollButtonsVisibility (float x)
	{
		// Fewer than four sponsors fit without scrolling, so both buttons are hidden.
		if ((m_sponsorObjects.Count) < 4) {
			prevButton.enabled = false;
			nextButton.enabled = false;
		} else {
			prevButton.enabled = true;
			nextButton.enabled = true;
			
			if (m_scrollPosition == 0) {
				prevButton.passive = true;
				nextButton.passive = false;
			} else if (m_scrollPosition >= m_sponsorObjects.Count - 3) {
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
		sponsorsSV.areaWidth = 0f;
		foreach (var itemObject in m_sponsorObjects) {
			
			// Recomputes the full layout for every entry and takes this entry's slot; this runs
			// after every add because sorting can change the order.
			Rect r = GUIHelper.GetPositionFromGizmo(sponsorsSV, itemObject.GuiElement, m_sponsorObjects.Count, _distanceBetweenObjects, true, false)[obj_cnt++];
			r.y = 0f;
			itemObject.GuiElement.setPositionAndSize(r);
			
			m_scrollStep = (int)(_distanceBetweenObjects + itemObject.GuiElement.rect.width);
			sponsorsSV.areaWidth += m_scrollStep;
		}

		UpdateScrollButtonsVisibility();
	}

	private void AddSponsor(string name, Asset picture, string sponsorID, float reputation, iGUISmartPrefab_ObjSponsorObject.Hint hint)
	{
		var itemObject = SmartPrefab<iGUISmartPrefab_ObjSponsorObject>.Create(sponsorsSV);
		itemObject.Script.SetInfo (name, picture, sponsorID, reputation);
		itemObject.Script.SetHint (hint);
		// The hint is cleared only when someone listens to SponsorClicked; the ID is read from the
		// sender.
		itemObject.Script.Clicked += sender => {
			if(SponsorClicked != null) {
				itemObject.Script.SetHint (iGUISmartPrefab_ObjSponsorObject.Hint.None);
				SponsorClicked(this, ((iGUISmartPrefab_ObjSponsorObject)sender).SponsorID);
			}
		};
		
		m_sponsorObjects.Add (itemObject);
		
		// Sorts by ReputationNeeded from highest to lowest. List.Sort is not stable, so sponsors
		// with equal values may swap places between adds.
		m_sponsorObjects.Sort((x, y) => {
			return y.Script.ReputationNeeded.CompareTo (x.Script.ReputationNeeded);
		});
		
		UpdateObjectsPositions();
	}

	public void AddSponsor(SponsorDescription sponsorDescription)
	{
		AddSponsor (sponsorDescription.name, sponsorDescription.picture, sponsorDescription.sponsorID, sponsorDescription.reputation, iGUISmartPrefab_ObjSponsorObject.Hint.None);
	}

	/// <summary>
	/// Same as AddSponsor, but the entry starts with the New hint.
	/// </summary>
	public void AddSponsorWithNewHint(SponsorDescription sponsorDescription)
	{
		AddSponsor (sponsorDescription.name, sponsorDescription.picture, sponsorDescription.sponsorID, sponsorDescription.reputation, iGUISmartPrefab_ObjSponsorObject.Hint.New);
	}
	#endregion
}
