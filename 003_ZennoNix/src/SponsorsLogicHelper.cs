/*
 * Connects the sponsor manager and user profile to a sponsors GUI director. SetGUIDirector must
 * run first: it stores the director that every other method asserts on, sets the top-sponsor
 * portrait and hooks portrait clicks to ShowSponsorsScreen. ShowNewSponsorScreen offers the
 * pending sponsor and applies it either directly or after a successful share, then refreshes the
 * portrait. ShowSponsorsScreen lists the profile's sponsors and opens an info screen for the
 * chosen one. The id is used only in log messages.
 */
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.FBDialogs;
using System;
using UnityEngine;
using IxleNor;

public class SponsorsLogicHelper
{
	public SponsorsLogicHelper (string id) {
		m_id = id;
		LOG.Debug ("SponsorsLogicHelper started: " + m_id);
	}

	static private log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(SponsorsLogicHelper));

	public void SetGUIDirector (SponsorsGUIDirector guiDirector) {
		IxleNor.Debug.Assert (guiDirector != null);
		m_guiDirector = guiDirector;
		SetSponsorPortrait ();
		m_guiDirector.sponsorClicked += ShowSponsorsScreen;
	}

	public bool IsNewSponsorAvailable () {
		return GameObjectGameSingleton<SponsorManager>.GetInstance ().IsNewSponsorAvailable();
	}

	public void ShowNewSponsorScreen () {
		IxleNor.Debug.Assert (m_guiDirector != null);
		LOG.Debug ("SponsorsLogicHelper(" + m_id + "):ShowNewSponsorScreen");
		Sponsor newSponsor = GameObjectGameSingleton<SponsorManager>.GetInstance ().GetNewSponsor();
		// Shared by the accept path and the share-success path: the sponsor is applied, the
		// portrait is refreshed to reflect the new sponsor list, and the dialog is hidden.
		Action<IDialog> applySponsor = (IDialog newSponsorScreen) => {
			GameObjectGameSingleton<SponsorManager>.GetInstance().ApplyNewSponsor(newSponsor);
			SetSponsorPortrait();
			m_guiDirector.HideNewSponsorScreen(newSponsorScreen);
		};
		m_guiDirector.ShowNewSponsorScreen (
			newSponsor.XmlModel.Name,
			newSponsor.XmlModel.Picture,
			Array.ConvertAll(UnlockedItemsSearcher.SearchSponsorUnlockedItems(GameObjectGameSingleton<UserProfileManager>.GetInstance ().GetProfile().Profile, newSponsor), (BaseInventoryItem item) => { return new iGUISmartPrefab_SponsorInfoPopup.SponsoredItem (item.Title, item.Image); }),
			(IDialog newSponsorScreen) => {
				applySponsor(newSponsorScreen);
			},
			(IDialog newSponsorScreen) => {
				// Guests get only an alert and the dialog stays as it is. For other users the
				// dialog is disabled while sharing. The first callback applies the sponsor, and
				// the other two re-enable the dialog; the error one also logs and shows an alert.
				if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest()) {
					m_guiDirector.ShowNotFBAlert();
				} else {
					m_guiDirector.DisableNewSponsorScreen(newSponsorScreen);
					ShareingHelper.ShareNewSponsor(
						newSponsor,
						() => {
							applySponsor(newSponsorScreen);
						},
						() => {
							m_guiDirector.EnableNewSponsorScreen(newSponsorScreen);
						},
						(string error) => {
							LOG.Error("New sponsor sharing error: " + error);
							m_guiDirector.EnableNewSponsorScreen(newSponsorScreen);
							m_guiDirector.m_messagesGUI.ShowFBSharingFailedAlert();
						});
				}
			}
		);
	}

	public void ShowSponsorsScreen () {
		IxleNor.Debug.Assert (m_guiDirector != null);
		LOG.Debug ("SponsorsLogicHelper(" + m_id + "):ShowSponsorsScreen");
		// With no sponsors in the profile, the list screen is not opened at all.
		if (GameObjectGameSingleton<UserProfileManager>.GetInstance ().GetProfile ().Profile.Sponsors.Objects.Length == 0) {
			return;
		}
		m_guiDirector.ShowSponsorsScreen (
			Array.ConvertAll(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Sponsors.Objects, (Sponsor sponsor) => { return new iGUISmartPrefab_SponsorsListPopup.SponsorDescription(sponsor.XmlModel.Name, sponsor.XmlModel.Picture, sponsor.XmlModel.id, sponsor.XmlModel.ReputationNeeded); }),
			(IDialog sponsorsScreen) => {
				m_guiDirector.HideSponsorsScreen(sponsorsScreen);
			},
			(IDialog sponsorsScreen, string sponsorID) => {
				// The list is disabled while the info screen sits on top, and the info screen's
				// close callback re-enables it.
				m_guiDirector.DisableSponsorsScreen (sponsorsScreen);
				Sponsor sponsor = CatalogManager.Shared.SponsorsManager.GetSponsor(sponsorID);
				// The sponsor is marked visited only while it still counts as new, so reopening it
				// does nothing more.
				if (GameObjectGameSingleton<SponsorManager>.GetInstance ().ShouldShowSponsorAsNew (sponsorID)) {
					GameObjectGameSingleton<SponsorManager>.GetInstance ().MarkSponsorAsVisited (sponsorID);
				}
				m_guiDirector.ShowSponsorInfoScreen (
					sponsor.XmlModel.Name,
					sponsor.XmlModel.Picture,
					Array.ConvertAll(UnlockedItemsSearcher.GetSponsoredItems(sponsor), (BaseInventoryItem item) => { return new iGUISmartPrefab_SponsorInfoPopup.SponsoredItem (item.Title, item.Image); }),
					(IDialog sponsorInfoScreen) => {
						m_guiDirector.HideSponsorInfoScreen (sponsorInfoScreen);
						m_guiDirector.EnableSponsorsScreen (sponsorsScreen);
					}
				);
			}
		);
	}

	void SetSponsorPortrait () {
		// An empty list hides the portrait, which also guarantees that sponsors[0] exists in the
		// other branch.
		if (GameObjectGameSingleton<UserProfileManager>.GetInstance ().GetProfile ().Profile.Sponsors.Objects.Length == 0) {
			m_guiDirector.HideTopSponsor ();
		} else {
			Sponsor[] sponsors = new Sponsor[GameObjectGameSingleton<UserProfileManager>.GetInstance ().GetProfile ().Profile.Sponsors.Objects.Length];
			GameObjectGameSingleton<UserProfileManager>.GetInstance ().GetProfile ().Profile.Sponsors.Objects.CopyTo (sponsors, 0);
			// Comparing y to x sorts by ReputationNeeded in descending order, so index 0 holds the
			// highest requirement; for example, 10, 50, 30 sort to 50, 30, 10. Sorting the copy
			// leaves the profile's own array order untouched.
			Array.Sort (sponsors, (Sponsor x, Sponsor y) => {return y.XmlModel.ReputationNeeded.CompareTo(x.XmlModel.ReputationNeeded);});
			Sponsor heighestReputationSponsor = sponsors[0];
			m_guiDirector.ShowTopSponsor(heighestReputationSponsor.XmlModel.PanelPicture);
		}
	}

	private SponsorsGUIDirector m_guiDirector = null;
	private string m_id;
}
