/*
 * Builds and removes the sponsor popups and the sponsor portrait on the resources panel, and
 * passes their UI events on to callbacks supplied by the caller. Each Show method creates a popup
 * prefab inside the dialog display's container, fills it, and wires its events to the given
 * callbacks. Those callbacks receive the popup as an IDialog, and the caller hands that same
 * IDialog back to the matching Hide, Disable or Enable method. Clicks on the panel's portrait are
 * passed on through the sponsorClicked event.
 */
using System;
using ZennoNix.Catalog.XMLModel;
using IxleNor;
using iGUI;

namespace ZennoNix {
	public class SponsorsGUIDirector {
		/// <summary>
		/// Raised when the resources panel reports a click on the sponsor portrait; the constructor
		/// sets up the relay.
		/// </summary>
		public event Action sponsorClicked;
		
		private IDialogDisplay m_dialogDisplay;
		public ZennoNix.Common.MessagesGUIContainer m_messagesGUI;
		private iGUISmartPrefab_SpecResourcesPanel m_resourcesPanel;
		
		public SponsorsGUIDirector(IDialogDisplay dialogDisplay, iGUISmartPrefab_SpecResourcesPanel resourcesPanel, ZennoNix.Common.MessagesGUIContainer messagesGUI) {
			Debug.Assert(dialogDisplay != null);
			Debug.Assert(resourcesPanel != null);
			m_dialogDisplay = dialogDisplay;
			m_resourcesPanel = resourcesPanel;
			m_messagesGUI = messagesGUI;
			
			// The null check skips the call when nothing has subscribed. Because this lambda uses
			// the event, the panel keeps a reference to this director for as long as the
			// subscription lasts.
			m_resourcesPanel.sponsorClicked += () => {
				if (sponsorClicked != null) { sponsorClicked(); }
			};
		}

		public void HideTopSponsor() {
			m_resourcesPanel.HideSponsorPortrait();
		}
		
		public void ShowTopSponsor(Asset picture) {
			m_resourcesPanel.SetSponsorPortrait(picture);
		}
		
		/// <summary>
		/// Both callbacks receive the popup itself as sender; callers keep it to pass to
		/// HideNewSponsorScreen, DisableNewSponsorScreen or EnableNewSponsorScreen.
		/// </summary>
		public void ShowNewSponsorScreen(
			string name,
			Asset picture,
			iGUISmartPrefab_SponsorInfoPopup.SponsoredItem[] unlockedItems,
			Action<IDialog> dismissed,
			Action<IDialog> sponsorShared
		) {
			SmartPrefab<iGUISmartPrefab_SponsorInfoPopup> sponsorInfoPopup = SmartPrefab<iGUISmartPrefab_SponsorInfoPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
			sponsorInfoPopup.Script.SetShareStyle();
			sponsorInfoPopup.Script.SetInfo(name, picture);
			sponsorInfoPopup.Script.AddItems(unlockedItems);
			// The callbacks are invoked without a null check, so both must be supplied before the
			// popup raises its events.
			sponsorInfoPopup.Script.Dismissed += (sender) => {
				dismissed(sender);
			};
			sponsorInfoPopup.Script.ShareOrContinue += (sender) => {
				sponsorShared(sender);
			};
			
			m_dialogDisplay.ShowPopup(sponsorInfoPopup.Script);
		}

		/// <summary>
		/// The dialog is hidden through the display and then its root element is detached. Setting
		/// the parameter to null only clears the local copy.
		/// </summary>
		public void HideNewSponsorScreen(IDialog sponsorScreen) {
			Debug.Assert(sponsorScreen != null);
			m_dialogDisplay.HideDialog(sponsorScreen);
			sponsorScreen.GetRootElement().RemoveFromParent();
			sponsorScreen = null;
		}

		/// <summary>
		/// This screen is switched with the root element's passive flag, while the sponsors list
		/// uses enabled; EnableNewSponsorScreen clears the flag again.
		/// </summary>
		public void DisableNewSponsorScreen(IDialog sponsorScreen) {
			Debug.Assert(sponsorScreen != null);
			sponsorScreen.GetRootElement().passive = true;
		}

		public void EnableNewSponsorScreen(IDialog sponsorScreen) {
			Debug.Assert(sponsorScreen != null);
			sponsorScreen.GetRootElement().passive = false;
		}
		
		public void ShowSponsorInfoScreen(
			string name,
			Asset picture,
			iGUISmartPrefab_SponsorInfoPopup.SponsoredItem[] unlockingItems,
			Action<IDialog> dismissed
		) {
			SmartPrefab<iGUISmartPrefab_SponsorInfoPopup> sponsorInfoPopup = SmartPrefab<iGUISmartPrefab_SponsorInfoPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
			sponsorInfoPopup.Script.SetInfo(name, picture);
			sponsorInfoPopup.Script.AddItems(unlockingItems);
			sponsorInfoPopup.Script.Dismissed += (sender) => {
				dismissed(sender);
			};
			// Share-or-continue goes to the same dismissed callback, so both buttons end this
			// screen the same way.
			sponsorInfoPopup.Script.ShareOrContinue += (sender) => {
				dismissed(sender);
			};
		}
		
		/// <summary>
		/// This method removes the root element from the display container directly instead of
		/// calling HideDialog.
		/// </summary>
		public void HideSponsorInfoScreen(IDialog sponsorScreen) {
			Debug.Assert(sponsorScreen != null);
			m_dialogDisplay.GetContainerToDisplay().removeElement(sponsorScreen.GetRootElement());
		}
		
		public void ShowSponsorsScreen(iGUISmartPrefab_SponsorsListPopup.SponsorDescription[] sponsors, Action<IDialog> dismissed, Action<IDialog, string> sponsorClicked) {
			SmartPrefab<iGUISmartPrefab_SponsorsListPopup> sponsorsList = SmartPrefab<iGUISmartPrefab_SponsorsListPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
			
			// For each sponsor, the SponsorManager singleton decides whether it is added with the
			// "new" hint or as a plain entry.
			foreach (iGUISmartPrefab_SponsorsListPopup.SponsorDescription s in sponsors) {
			
				if (GameObjectGameSingleton<SponsorManager>.GetInstance().ShouldShowSponsorAsNew(s.sponsorID)) {
					sponsorsList.Script.AddSponsorWithNewHint(s);
				}
				else {
					sponsorsList.Script.AddSponsor(s);
				}
			}
			
			sponsorsList.Script.Dismissed += (sender) => {
				dismissed(sender);
			};
			sponsorsList.Script.SponsorClicked += (sender, sponsorID) => {
				sponsorClicked(sender, sponsorID);
			};
			
			m_dialogDisplay.ShowPopup(sponsorsList.Script);
		}

		/// <summary>
		/// Same steps as HideNewSponsorScreen: hide through the display, then detach the root
		/// element.
		/// </summary>
		public void HideSponsorsScreen(IDialog sponsorsScreen) {
			Debug.Assert(sponsorsScreen != null);
			m_dialogDisplay.HideDialog(sponsorsScreen);
			sponsorsScreen.GetRootElement().RemoveFromParent();
			sponsorsScreen = null;
		}

		public void DisableSponsorsScreen(IDialog sponsorsScreen) {
			Debug.Assert(sponsorsScreen != null);
			sponsorsScreen.GetRootElement().enabled = false;
		}

		public void EnableSponsorsScreen(IDialog sponsorsScreen) {
			Debug.Assert(sponsorsScreen != null);
			sponsorsScreen.GetRootElement().enabled = true;
		}
		
		public void ShowNotFBAlert() {
			m_messagesGUI.ShowFacebookRequiredDialog();
		}
	}
}
