/*
 * Draws three debug buttons with Unity's immediate-mode GUI and, on a click, builds a sponsor
 * popup from catalog data under the iGUI root. Awake stores the static instance, loads the catalog
 * and starts the main timer. Unity calls Awake before OnGUI, so the catalog is set up before any
 * click handler looks up sponsors through CatalogManager.Shared. Each popup is created under root1
 * and removes its own root element from root1 when it raises Dismissed or ShareOrContinue. In the
 * third button, clicking a sponsor in the list opens the info popup for that sponsor's ID.
 */
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using System;
using UnityEngine;

public class iGUICode_SponsorTests : MonoBehaviour
{
	[HideInInspector]
	public iGUIImage image1;

	/// <summary>
	/// Every popup created below is parented to root1, and their close handlers remove themselves
	/// from root1.
	/// </summary>
	[HideInInspector]
	public iGUIRoot root1;

	/// <summary>
	/// Set in Awake, so getInstance returns null before that, and returns the most recently
	/// awakened component if several exist.
	/// </summary>
	private static iGUICode_SponsorTests instance;

	private void Awake()
	{
		instance = this;
		
		// Loads the catalog that every button handler below queries through
		// CatalogManager.Shared.SponsorsManager.
		ZennoNix.Catalog.CatalogManager.Initialize("_Catalog/Catalog");

		MainTimer.InitTimer(DateTime.Now);
	}

	public static iGUICode_SponsorTests getInstance()
	{
		return instance;
	}

	/// <summary>
	/// OnGUI can run several times per frame, but GUI.Button returns true only for the event that
	/// completes a click, so each click builds exactly one popup.
	/// </summary>
	public void OnGUI()
	{
		int buttonX = 800;
		int buttonWidth = 200;
		int buttonHeight = 30;
		int buttonY = 10;
		int buttonSpacing = 10;
		// Buttons stack vertically at x 800: y is 10, then 50, then 90.
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "SponsorInfoPopup"))
		{
			SmartPrefab<iGUISmartPrefab_SponsorInfoPopup> sponsorInfoScreen = SmartPrefab<iGUISmartPrefab_SponsorInfoPopup>.Create(this.root1);
			Sponsor sponsor = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor1");
			sponsorInfoScreen.Script.SetInfo(sponsor.XmlModel.Name, sponsor.XmlModel.Picture);
			// Lists every item GetSponsoredItems returns for sponsor1, without checking what any
			// user has unlocked.
			sponsorInfoScreen.Script.AddItems(Array.ConvertAll<BaseInventoryItem, iGUISmartPrefab_SponsorInfoPopup.SponsoredItem>(UnlockedItemsSearcher.GetSponsoredItems(sponsor), (BaseInventoryItem item) => new iGUISmartPrefab_SponsorInfoPopup.SponsoredItem(item.Title, item.Image)));
			// Both events close the popup the same way; the lambdas capture sponsorInfoScreen so
			// each popup removes its own root element.
			sponsorInfoScreen.Script.Dismissed += (IDialog sender) => root1.removeElement(sponsorInfoScreen.Script.GetRootElement());
			sponsorInfoScreen.Script.ShareOrContinue += (IDialog sender) => root1.removeElement(sponsorInfoScreen.Script.GetRootElement());
		}
		// Moves y down by button height plus spacing, 30 + 10 = 40.
		buttonY += buttonHeight + buttonSpacing;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "SponsorSharePopup"))
		{
			SmartPrefab<iGUISmartPrefab_SponsorInfoPopup> sponsorInfoScreen = SmartPrefab<iGUISmartPrefab_SponsorInfoPopup>.Create(this.root1);
			// Same popup as above, switched to its share style before it is filled.
			sponsorInfoScreen.Script.SetShareStyle();
			// Builds a local user whose level-2 profile drives the unlock search below.
			UPUser user = new UPUser("123");
			user.Profile.Name = "name";
			user.Profile.Level = 2;
			user.Profile.LastPlant = DateTime.Now;
			user.Profile.LastClient = DateTime.Now;
			user.Profile.LastFriendActionTime = DateTime.Now;
			Sponsor sponsor1 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor1");
			sponsorInfoScreen.Script.SetInfo(sponsor1.XmlModel.Name, sponsor1.XmlModel.Picture);
			// Unlike the first button, the items are filtered by SearchSponsorUnlockedItems
			// against this profile and sponsor.
			sponsorInfoScreen.Script.AddItems(Array.ConvertAll<BaseInventoryItem, iGUISmartPrefab_SponsorInfoPopup.SponsoredItem>(UnlockedItemsSearcher.SearchSponsorUnlockedItems(user.Profile, sponsor1), (item) => new iGUISmartPrefab_SponsorInfoPopup.SponsoredItem(item.Title, item.Image)));
			sponsorInfoScreen.Script.Dismissed += (IDialog sender) => root1.removeElement(sponsorInfoScreen.Script.GetRootElement());
			sponsorInfoScreen.Script.ShareOrContinue += (IDialog sender) => root1.removeElement(sponsorInfoScreen.Script.GetRootElement());
		}
		buttonY += buttonHeight + buttonSpacing;
		if (GUI.Button(new Rect((float)buttonX, (float)buttonY, (float)buttonWidth, (float)buttonHeight), "Sponsors Panel"))
		{
			SmartPrefab<iGUISmartPrefab_SponsorsListPopup> SponsorsScreen = SmartPrefab<iGUISmartPrefab_SponsorsListPopup>.Create(this.root1);
			UPUser user = new UPUser("123");
			user.Profile.Name = "name";
			user.Profile.Level = 2;
			user.Profile.LastPlant = DateTime.Now;
			user.Profile.LastClient = DateTime.Now;
			user.Profile.LastFriendActionTime = DateTime.Now;
			Sponsor sponsor3 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor3");
			Sponsor sponsor1 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor1");
			Sponsor sponsor2 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor2");
			Sponsor sponsor4 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor4");
			Sponsor sponsor25 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor25");
			Sponsor sponsor35 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor35");
			Sponsor sponsor5 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor5");
			Sponsor sponsor6 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor6");
			Sponsor sponsor7 = CatalogManager.Shared.SponsorsManager.GetSponsor("sponsor.sponsor7");
			// Nine sponsors are added to the profile, and the ForEach below walks Sponsors.Objects
			// to fill the list.
			user.Profile.Sponsors.AddObject(sponsor3);
			user.Profile.Sponsors.AddObject(sponsor1);
			user.Profile.Sponsors.AddObject(sponsor2);
			user.Profile.Sponsors.AddObject(sponsor4);
			user.Profile.Sponsors.AddObject(sponsor25);
			user.Profile.Sponsors.AddObject(sponsor35);
			user.Profile.Sponsors.AddObject(sponsor5);
			user.Profile.Sponsors.AddObject(sponsor6);
			user.Profile.Sponsors.AddObject(sponsor7);
			Array.ForEach<Sponsor>(user.Profile.Sponsors.Objects, (sponsorObject) => 
			{
				// Random.Range on ints excludes the maximum, so it returns 0 or 1 and about half
				// the sponsors get the new hint.
				if (UnityEngine.Random.Range(0, 2) != 0)
				{
					SponsorsScreen.Script.AddSponsorWithNewHint(new iGUISmartPrefab_SponsorsListPopup.SponsorDescription(sponsorObject.XmlModel.Name, sponsorObject.XmlModel.Picture, sponsorObject.XmlModel.id, sponsorObject.XmlModel.ReputationNeeded));
				}
				else
				{
					SponsorsScreen.Script.AddSponsor(new iGUISmartPrefab_SponsorsListPopup.SponsorDescription(sponsorObject.XmlModel.Name, sponsorObject.XmlModel.Picture, sponsorObject.XmlModel.id, sponsorObject.XmlModel.ReputationNeeded));
				}
			});
			SponsorsScreen.Script.Dismissed += (IDialog sender) => this.root1.removeElement(SponsorsScreen.Script.GetRootElement());
			// Opens an info popup for the clicked sponsor ID on top of the list; the list stays
			// until its own Dismissed fires.
			SponsorsScreen.Script.SponsorClicked += (IDialog screen, string sponsorID) =>
			{
				SmartPrefab<iGUISmartPrefab_SponsorInfoPopup> sponsorInfoScreen = SmartPrefab<iGUISmartPrefab_SponsorInfoPopup>.Create(this.root1);
				Sponsor sponsor = CatalogManager.Shared.SponsorsManager.GetSponsor(sponsorID);
				sponsorInfoScreen.Script.SetInfo(sponsor.XmlModel.Name, sponsor.XmlModel.Picture);
				sponsorInfoScreen.Script.AddItems(Array.ConvertAll<BaseInventoryItem, iGUISmartPrefab_SponsorInfoPopup.SponsoredItem>(UnlockedItemsSearcher.GetSponsoredItems(sponsor), (item) => new iGUISmartPrefab_SponsorInfoPopup.SponsoredItem(item.Title, item.Image)));
				sponsorInfoScreen.Script.Dismissed += (IDialog sender) => this.root1.removeElement(sponsorInfoScreen.Script.GetRootElement());
				sponsorInfoScreen.Script.ShareOrContinue += (IDialog sender) => this.root1.removeElement(sponsorInfoScreen.Script.GetRootElement());
			};
		}
		// Advances y once more, to 130, after the last button.
		buttonY += buttonHeight + buttonSpacing;
	}
}
