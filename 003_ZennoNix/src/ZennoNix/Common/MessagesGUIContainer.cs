/*
 * Builds and shows modal dialogs through one IDialogDisplay: plain alerts, yes/no and ok/cancel
 * choices, network-failure screens and a Facebook upgrade prompt. Each alert gets a new
 * AlertController that is shown first, so its Dialog exists, and is then filled with text and
 * buttons. Most button handlers hide the controller and then call the caller's callback. The
 * Facebook prompt reuses one stored controller and drives the guest-to-Facebook profile upgrade,
 * blocking input with the throbber and the dialog's passive flag while a request runs and lifting
 * both when a result arrives.
 */
using System;
using UnityEngine;
using iGUI;
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserSession;

namespace ZennoNix.Common
{
	public class MessagesGUIContainer
	{
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(MessagesGUIContainer));
		
		private IDialogDisplay	m_dialogDisplay;
		private iGUIContainer	m_container;
		
		/// <summary>
		/// Created on the first ShowFacebookRequiredDialog call and kept, so later calls reuse the
		/// same controller.
		/// </summary>
		private AlertController<iGUISmartPrefab_InformationPopup> m_facebookRequired;
		
		public MessagesGUIContainer(IDialogDisplay dialogDisplay)
		{
			// The display is required because the constructor at once asks it for its container.
			IxleNor.Debug.Assert(dialogDisplay != null);

			m_dialogDisplay = dialogDisplay;
			// The messages container is added as a child of the display's container.
			var container = dialogDisplay.GetContainerToDisplay().addElement<iGUIContainer>();
			InitContainer(container);
		}
		
		private void InitContainer(iGUIContainer container)
		{
			m_container = container;
			m_container.setOrder(100);
			m_container.name = "MessagesContainer";
			m_container.ignoreMouseOver = true;
		}

		public AlertController<iGUISmartPrefab_WarningPopup> ShowAlert(string text)
		{
			return ShowAlert(text, null);
		}

		public AlertController<iGUISmartPrefab_WarningPopup> ShowAlert(string text, Action dismissedCallback)
		{
			var alertController = new AlertController<iGUISmartPrefab_WarningPopup>(m_dialogDisplay);
			alertController.Show();
			alertController.Dialog.SetTextMessage(text);
			alertController.Dialog.SetButtonsCount(1);
			// The OK handler hides the alert before calling dismissedCallback, which may be null,
			// so a callback that opens another alert does so after this one is hidden.
			alertController.Dialog.SetButton(0, Localization.Translate("IDS_OK"), () => { alertController.Hide(); if(dismissedCallback != null) dismissedCallback(); });

			return alertController;
		}

		public AlertController<iGUISmartPrefab_WarningPopup> ShowYesNoAlert(string text, Action yesAction, Action noAction)
		{
			// Button 0 is Yes and any other index counts as No; a null action is skipped. The
			// array overload hides the alert before either runs.
			return ShowAlert(text, new [] { Localization.Translate("IDS_YES"), Localization.Translate("IDS_NO")}, (int buttonIndex) => 
			{ 	if(buttonIndex == 0) { if(yesAction != null) yesAction(); }
				else { if(noAction != null) noAction(); } 		
			});
		}
		
		public AlertController<iGUISmartPrefab_WarningPopup> ShowOkCancelAlert(string text, Action okAction, Action cancelAction)
		{
			return ShowAlert(text, new [] { Localization.Translate("IDS_OK"), Localization.Translate("IDS_CANCEL")}, (int buttonIndex) => 
			{ 	if(buttonIndex == 0) { if(okAction != null) okAction(); }
				else { if(cancelAction != null) cancelAction(); } 		
			});
		}

		/// <summary>
		/// One button per title, in array order; each hides the alert and then passes its own index
		/// to resultCallback. buttonTitles must not be null, since its Length is read before any
		/// button is set.
		/// </summary>
		public AlertController<iGUISmartPrefab_WarningPopup> ShowAlert(string text, string[] buttonTitles, Action<int> resultCallback)
		{
			var alertController = new AlertController<iGUISmartPrefab_WarningPopup>(m_dialogDisplay);
			alertController.Show();
			alertController.Dialog.SetTextMessage(text);
			alertController.Dialog.SetButtonsCount(buttonTitles.Length);

			for(int i = 0; i < buttonTitles.Length; i++)
			{
				// Copies the loop counter: all the lambdas share the single loop variable i, so
				// without i1 every button would report buttonTitles.Length once the loop has
				// ended.
				int i1 = i; 	
				alertController.Dialog.SetButton(i, buttonTitles[i], () => { alertController.Hide(); if(resultCallback != null) resultCallback(i1); });
			}

			return alertController;
		}

		public AlertController<iGUISmartPrefab_WarningPopup> ShowLostConnectionScreen(Action repeatNetworkRequestCallback, Action quitCallback)
		{
			var alertController = new AlertController<iGUISmartPrefab_WarningPopup>(m_dialogDisplay);
			alertController.Show();
			alertController.Dialog.SetTextMessage(Localization.Translate("IDS_LOST_CONNECTION"));
			alertController.Dialog.SetButtonsCount(2);
			// Reconnect runs the retry callback before hiding, the reverse of
			// ShowNoInternetScreen, so a screen the retry opens exists before this one is hidden.
			alertController.Dialog.SetButton(0, Localization.Translate("IDS_RECONNECT"), () => { if(repeatNetworkRequestCallback != null) repeatNetworkRequestCallback(); alertController.Hide(); });
			// quitCallback is passed straight through, so the Quit button does not hide the alert
			// itself.
			alertController.Dialog.SetButton(1, Localization.Translate("IDS_QUIT"), quitCallback);
			
			return alertController;
		}

		public AlertController<iGUISmartPrefab_WarningPopup> ShowNoInternetScreen(Action repeatNetworkRequestCallback, Action quitCallback)
		{
			var alertController = new AlertController<iGUISmartPrefab_WarningPopup>(m_dialogDisplay);
			alertController.Show();
			alertController.Dialog.SetTextMessage(Localization.Translate("IDS_NO_INTERNET"));
			alertController.Dialog.SetButtonsCount(2);
			alertController.Dialog.SetButton(0, Localization.Translate("IDS_RECONNECT"), () => { alertController.Hide(); if(repeatNetworkRequestCallback != null) repeatNetworkRequestCallback(); });
			alertController.Dialog.SetButton(1, Localization.Translate("IDS_QUIT"), quitCallback);

			return alertController;
		}

		/// <summary>
		/// Each of these four helpers shows a one-button OK alert with a localized message and no
		/// dismissal callback.
		/// </summary>
		public void ShowFBLoginFailedAlert()
		{
			ShowAlert(Localization.Translate("IDS_FB_AUTH_FAILED"));
		}

		public void ShowFBSharingFailedAlert()
		{
			ShowAlert(Localization.Translate("IDS_FB_SHARING_FAILED"));
		}

		public void ShowGuestLoginFailedAlert()
		{
			ShowAlert(Localization.Translate("IDS_GUEST_LOGIN_FAILED"));
		}

		public void ShowFriendInvitingFailed()
		{
			ShowAlert(Localization.Translate("IDS_FB_FRIEND_INVATING_FAILED"));
		}

		/// <summary>
		/// Calling again while the prompt is shown reapplies its texts, icon and style to the same
		/// dialog.
		/// </summary>
		public void ShowFacebookRequiredDialog()
		{
			if(m_facebookRequired == null)
				m_facebookRequired = new AlertController<iGUISmartPrefab_InformationPopup>(m_dialogDisplay);

			// The controller builds a new dialog on a show after a hide, and reuses a shown one.
			bool isNewDialog = m_facebookRequired.Dialog == null;
			m_facebookRequired.Show();
			m_facebookRequired.Dialog.SetTitle(Localization.Translate("IDS_FB_FORCE_LOGIN_SCREEN_TITLE"));
			m_facebookRequired.Dialog.SetDescription(Localization.Translate("IDS_FB_FORCE_LOGIN_SCREEN_DESCRIPTION"));
			m_facebookRequired.Dialog.SetButtonLable(Localization.Translate("IDS_UPGRADE"));
			m_facebookRequired.Dialog.SetIcon("PicturesQuestDialogs/quest_motivate");
			m_facebookRequired.Dialog.SetStyle(true, 10);
			
			// The handler is added only to a new dialog, so showing this dialog again while it is
			// shown adds none. One click then starts one upgrade.
			if(isNewDialog)
			m_facebookRequired.Dialog.ButtonClicked += (iGUI.IDismissableDialog dialog) => 
			{
				// Input is blocked twice during the request: the throbber makes the display
				// container passive, and the prompt's root element is made passive too. The first
				// attempt passes false; the call is repeated with true only after the user agrees
				// in the replace question.
				ShowThrobber();
				m_facebookRequired.Dialog.GetRootElement().passive = true;
				GameObjectGameSingleton<UserSessionManager>.GetInstance().UpgradeGuestProfileToFB(
					GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile(),
					false,
					(GuestProfileUpgradeResult result) =>
					{
						// On success the returned profile replaces the current one, the upgrade
						// bonus is added through ChangeMoney, input is restored and the prompt is
						// hidden.
						GameObjectGameSingleton<UserProfileManager>.GetInstance().SetProfile(result.Profile);
						GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeMoney(ProfileManagerConstants.ProfileUpgradeBonus);
						HideThrobber();
						m_facebookRequired.Dialog.GetRootElement().passive = false;
						m_facebookRequired.Hide();
					},
					(GuestProfileUpgradeError error) =>
					{
						// A cancelled Facebook sign-in only restores input; the prompt stays up
						// and no message is shown.
						if(error.Code == GuestProfileUpgradeError.ErrorCode.FBAuthCancelled)
						{
							HideThrobber();
							m_facebookRequired.Dialog.GetRootElement().passive = false;
						}
						else if(error.Code == GuestProfileUpgradeError.ErrorCode.FBProfileAlreadyExist)
						{
							// An existing Facebook profile leads to a yes/no question: Yes repeats
							// the upgrade with true, and No does nothing, leaving the prompt open.
							HideThrobber();
							m_facebookRequired.Dialog.GetRootElement().passive = false;
							ShowYesNoAlert(Localization.Translate("IDS_FB_PROFILE_REPLACE"), 
								() => 
								{
									ShowThrobber();
									m_facebookRequired.Dialog.GetRootElement().passive = true;
									GameObjectGameSingleton<UserSessionManager>.GetInstance().UpgradeGuestProfileToFB(
										GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile(),
										true,
										(GuestProfileUpgradeResult result2) =>
										{
											GameObjectGameSingleton<UserProfileManager>.GetInstance().SetProfile(result2.Profile);
											GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeMoney(ProfileManagerConstants.ProfileUpgradeBonus);
											HideThrobber();
											m_facebookRequired.Dialog.GetRootElement().passive = false;
											m_facebookRequired.Hide();
										},
										(GuestProfileUpgradeError errorSecondTry) =>
										{
											HideThrobber();
											m_facebookRequired.Dialog.GetRootElement().passive = false;

											// On the second attempt a cancel is again silent; any
											// other error is logged and reported with the Facebook
											// login failure alert.
											if(errorSecondTry.Code != GuestProfileUpgradeError.ErrorCode.FBAuthCancelled)
											{
												LOG.Error("UpgradeGuestProfileToFB failed: " + errorSecondTry.Code + "/" + errorSecondTry.ErrorDescription);
												ShowFBLoginFailedAlert();
											}
										}
									);
								},
								() => {}
							);
						}
						else if(error.Code == GuestProfileUpgradeError.ErrorCode.GuestReAuthFailed)
						{
							// Failed guest re-authentication shows a one-button alert; after OK
							// the prompt is made passive again, the session is logged out offline
							// and the login scene is loaded.
							HideThrobber();
							m_facebookRequired.Dialog.GetRootElement().passive = false;
							ShowAlert(Localization.Translate("IDS_FB_PROFILE_REPLACE_FAILED"), 
								() => 
								{
									m_facebookRequired.Dialog.GetRootElement().passive = true;
									GameObjectGameSingleton<UserSessionManager>.GetInstance().LogoutOffile();
									SceneLoader.LoadLoginLevel();
								}
							);
						}
						else
						{
							// Any other error code is logged with its description and reported
							// with the Facebook login failure alert.
							LOG.Error("UpgradeGuestProfileToFB failed: " + error.Code + "/" + error.ErrorDescription);
							HideThrobber();
							m_facebookRequired.Dialog.GetRootElement().passive = false;
							ShowFBLoginFailedAlert();
						}
					}
				);
			};
		}
		
		/// <summary>
		/// Shows the loading indicator with an empty label and makes the whole display container
		/// passive; HideThrobber undoes both, so each call needs a matching HideThrobber.
		/// </summary>
		public void ShowThrobber()
		{
			iGUILoadingHelper.showLoading(iGUILoading.indicator, 0.1f);
			iGUILoadingHelper.indicator.label.text = string.Empty;
			m_dialogDisplay.GetContainerToDisplay().passive = true;
		}
			
		public void HideThrobber()
		{
			iGUILoadingHelper.hideLoading();
			m_dialogDisplay.GetContainerToDisplay().passive = false;
		}
	}
}
