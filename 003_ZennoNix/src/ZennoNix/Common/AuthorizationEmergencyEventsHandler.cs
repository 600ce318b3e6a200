/*
 * Reacts to session-manager emergencies during authorization with alerts, retry screens and
 * quitting the app. The constructor subscribes to the auto-logout and lost-connection events, and
 * Die removes both handlers. Die must be called before an instance is dropped, or its handlers
 * stay attached to the singleton. RestoreInternetStrategy and InternetLostCompletelyStrategy match
 * the shapes that InternetManager.Init takes.
 */
using System;
using IxleNor;
using ZennoNix;
using ZennoNix.Authorization;
using ZennoNix.Common;
using ZennoNix.UserSession;

namespace ZennoNix.Common
{
	public class AuthorizationEmergencyEventsHandler
	{
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(AuthorizationEmergencyEventsHandler));
		
		private MessagesGUIContainer m_messagesContainer;
		
		public AuthorizationEmergencyEventsHandler(MessagesGUIContainer messagesContainer)
		{
			m_messagesContainer = messagesContainer;
			
			GameObjectGameSingleton<UserSessionManager>.GetInstance().AutoLogoutEvent += HandleAutoLogoutEvent;
			GameObjectGameSingleton<UserSessionManager>.GetInstance().LostConnectionEvent += HandleLostConnectionEvent;
		}
		
		public void Die()
		{
			GameObjectGameSingleton<UserSessionManager>.GetInstance().AutoLogoutEvent -= HandleAutoLogoutEvent;
			GameObjectGameSingleton<UserSessionManager>.GetInstance().LostConnectionEvent -= HandleLostConnectionEvent;
		}
		
		private void HandleAutoLogoutEvent()
		{
			// The only button quits, so any tap on this alert ends the app.
			m_messagesContainer.ShowAlert(Localization.Translate("IDS_AUTO_LOGOUT"), new string[]{Localization.Translate("IDS_QUIT")}, delegate(int i) { QuitApplication(); });
		}
		
		private void HandleLostConnectionEvent()
		{
			// NetworkHelper pings here and can block the caller for up to about a second.
			if(NetworkHelper.IsInternetAvailable())
			{
				m_messagesContainer.HideThrobber();
				m_messagesContainer.ShowLostConnectionScreen(
					delegate { 
						m_messagesContainer.ShowThrobber();
						GameObjectGameSingleton<UserSessionManager>.GetInstance().RepeatNetworkRequest();
					},
					delegate { QuitApplication(); });
			}
			else
			{
				// The request is repeated whatever the flag reports. The session handler differs:
				// it retries only when the internet came back.
				InternetManager.GetInstance().OnInternetLost(delegate(bool isInternetAvailable) {
					GameObjectGameSingleton<UserSessionManager>.GetInstance().RepeatNetworkRequest();
				});
			}
		}
		
		private void QuitApplication()
		{
			LOG.Debug("QuitApplication");
			AndroidNativeApp.Shared().QuitApplication();
		}
		
		public void RestoreInternetStrategy(Action callback)
		{
			LOG.Debug("RestoreInternetStrategy");
			Action showScreen = null;
			showScreen = delegate 
			{
				AuthorizationGUIDirector.HideThrobber();
				// Restore shows the throbber and hands control back through callback, while quit
				// ends the app.
				m_messagesContainer.ShowNoInternetScreen(
					delegate 
					{ 
						// Here we show expected throbber because it's a response immediately on
						//  pressing 'Restore' button.
						AuthorizationGUIDirector.ShowThrobber();
						LOG.Debug("User has selected to restore connection");
						callback();
					},
					delegate 
					{ 
						LOG.Debug("User has selected to quit the app");
						QuitApplication();
					});
			};
			
			LOG.Debug("User will be asked to restore internet connection");
			showScreen();
		}
		
		public void InternetLostCompletelyStrategy()
		{
			// This only logs, so nothing more happens when restoring fails.
			LOG.Debug("InternetLostCompletelyStrategy");
		}
	}
}
