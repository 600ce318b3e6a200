/*
 * Builds and drives the authorization screen's popups. The constructor creates a login popup
 * inside the given screen, and SwitchToLoginScreen shows it and attaches the caller's handlers.
 * Each friendship alert builds a fresh two-button warning popup that removes itself before running
 * the chosen callback. The throbber methods delegate to the messages GUI and toggle the screen's
 * passive flag.
 */
using System;

using Assets.GUI.Prefab_Instances;
using ZennoNix.Common;
using log4net;

namespace iGUI
{ 
	public class AuthorizationGUIContainer
	{
		private static ILog LOG = LogManager.GetLogger(typeof(AuthorizationGUIContainer));
		MessagesGUIContainer m_messagesGUI;
		public iGUIRoot m_root;
		public iGUIContainer m_authorizationScreen;
		public SmartPrefab<iGUISmartPrefab_LoginPopup> loginPopupPanel;
		
		public AuthorizationGUIContainer (iGUIRoot root, iGUIContainer authorizationScreen,
			MessagesGUIContainer messagesGUI)
		{
			m_root = root;
			m_authorizationScreen = authorizationScreen;
			
			// m_authorizationScreen must already be set here, because the popup is created as its
			// child.
			CreateSmartObjects();
			
			m_messagesGUI = messagesGUI;
		}
		
		private void CreateSmartObjects()
		{
			loginPopupPanel = SmartPrefab<iGUISmartPrefab_LoginPopup>.Create(m_authorizationScreen);
		}
		
		private void DisableScreenInteractions()
		{
			m_authorizationScreen.passive = true;
		}
		private void EnableScreenInteractions()
		{
			m_authorizationScreen.passive = false;
		}

		public void SwitchToLoginScreen(Action facebookLoginCallback, Action guestLoginCallback)
		{
			loginPopupPanel.GuiElement.enabled = true;
			// Handlers are added with += and never removed here, so each extra call adds another
			// subscription of each handler.
			loginPopupPanel.Script.LoginFacebookButtonClicked += facebookLoginCallback;
			loginPopupPanel.Script.LoginGuestButtonClicked += guestLoginCallback;
		}

		public void ShowNeedFBLoginForFriendshipAlert(Action repeatCallback, Action cancelCallback)
		{
			LOG.Debug("ShowNeedFBLoginForFriendshipAlert");

			// Each call creates a separate popup, and the button closures capture this instance so
			// they can remove it.
			SmartPrefab<iGUISmartPrefab_WarningPopup> warning = SmartPrefab<iGUISmartPrefab_WarningPopup>.Create(m_authorizationScreen);
			warning.Script.SetTextMessage(ZennoNix.Localization.Translate("IDS_NEED_FB_LOGIN_TO_PROCESS_FRIEND_REQUEST"));
			warning.Script.SetButtonsCount(2);
			warning.Script.SetButton(0, ZennoNix.Localization.Translate("IDS_CONTINUE"),
					delegate() {
						// Removal comes first, so the popup is gone even if the callback throws or
						// opens another alert. A null callback throws only after the removal.
						m_authorizationScreen.removeElement(warning.Script.GetRootElement());
						repeatCallback.Invoke();
					});
			warning.Script.SetButton(1, ZennoNix.Localization.Translate("IDS_CANCEL"),
					delegate() {
						m_authorizationScreen.removeElement(warning.Script.GetRootElement());
						cancelCallback.Invoke();
					});
		}

		public void ShowFBUpgradeOfferForFriendshipAlert(Action continueCallback, Action cancelCallback)
		{
			LOG.Debug("ShowFBUpgradeOfferForFriendshipAlert");

			SmartPrefab<iGUISmartPrefab_WarningPopup> warning = SmartPrefab<iGUISmartPrefab_WarningPopup>.Create(m_authorizationScreen);
			warning.Script.SetTextMessage(ZennoNix.Localization.Translate("IDS_GUEST_UPGRADE_OFFER_TO_PROCESS_FRIEND_REQUEST"));
			warning.Script.SetButtonsCount(2);
			warning.Script.SetButton(0, ZennoNix.Localization.Translate("IDS_CONTINUE"),
					delegate() {
						m_authorizationScreen.removeElement(warning.Script.GetRootElement());
						continueCallback.Invoke();
					});
			warning.Script.SetButton(1, ZennoNix.Localization.Translate("IDS_CANCEL"),
					delegate() {
						m_authorizationScreen.removeElement(warning.Script.GetRootElement());
						cancelCallback.Invoke();
					});
		}

		public void ShowThrobber()
		{
			m_messagesGUI.ShowThrobber();
			// Same flag that DisableScreenInteractions sets; the screen stays passive until
			// HideThrobber.
			m_authorizationScreen.passive = true;
		}

		public void HideThrobber()
		{
			m_messagesGUI.HideThrobber();
			m_authorizationScreen.passive = false;
		}
	}
}
