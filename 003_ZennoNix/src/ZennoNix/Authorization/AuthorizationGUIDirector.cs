/*
 * Static access point for the authorization UI. Callers assign GUIContainer, and the show and
 * throbber methods forward to it, so calling them before that assignment throws
 * NullReferenceException. The logic director and messages container are plain get/set properties.
 */
using System;
using log4net;
using iGUI;

using ZennoNix.Common;

namespace ZennoNix.Authorization
{
	public static class AuthorizationGUIDirector
	{
		private static ILog LOG = LogManager.GetLogger(typeof(AuthorizationGUIDirector));

		private static AuthorizationGUIContainer m_GUIContainer;
		public static AuthorizationGUIContainer GUIContainer
		{
			get {
				return m_GUIContainer;
			}
			set {
				m_GUIContainer = value;
			}
		}
		
		private static MessagesGUIContainer m_messagesGUIContainer;
		
		private static AuthorizationLogicDirector m_logicDirector;
		public static AuthorizationLogicDirector LogicDirector {
			get {
				return m_logicDirector;
			}
			set {
				m_logicDirector = value;
			}
		}
		
		public static MessagesGUIContainer MessagesContainer {
			get {
				return m_messagesGUIContainer;
			}
			set {
				m_messagesGUIContainer = value;
			}
		}

		public static void ShowLoadingScreen()
		{
			// Only logs; no screen is shown.
			LOG.Debug("ShowLoadingScreen");
		}

		public static void ShowLoginScreen(Action facebookLoginCallback, Action guestLoginCallback)
		{
			// Handlers are added to the popup's button events on every call, not replaced.
			GUIContainer.SwitchToLoginScreen(facebookLoginCallback, guestLoginCallback);
		}

		public static void ShowNeedFBLoginForFriendshipAlert(Action repeatCallback, Action cancelCallback)
		{
			GUIContainer.ShowNeedFBLoginForFriendshipAlert(repeatCallback, cancelCallback);
		}

		public static void ShowFBUpgradeOfferForFriendshipAlert(Action continueCallback, Action cancelCallback)
		{
			GUIContainer.ShowFBUpgradeOfferForFriendshipAlert(continueCallback, cancelCallback);
		}

		public static void ShowThrobber()
		{
			// Also makes the authorization screen passive until HideThrobber is called.
			GUIContainer.ShowThrobber();
		}

		public static void HideThrobber()
		{
			GUIContainer.HideThrobber();
		}
	}
}
