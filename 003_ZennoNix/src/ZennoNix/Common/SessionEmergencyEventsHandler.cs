/*
 * Handles in-game session emergencies: auto-logout, lost connection and failed profile updates.
 * Each one becomes an alert, a retry or an app exit. The constructor subscribes to three singleton
 * events and Die removes the same three, so calls to the two must be paired. The constructor also
 * reads the internet restoring period, which RestoreInternetStrategy treats as seconds when it
 * asks InternetManager to wait.
 */
using System;
using IxleNor;
using ZennoNix.Common;
using ZennoNix.UserSession;
using ZennoNix.Catalog;

namespace ZennoNix.Common
{
	public class SessionEmergencyEventsHandler
	{
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(SessionEmergencyEventsHandler));
		
		private MessagesGUIContainer m_messagesContainer;
		
		private int m_waitingInternetPeriod;
		
		public SessionEmergencyEventsHandler(MessagesGUIContainer messagesContainer)
		{
			m_messagesContainer = messagesContainer;
			
			GameObjectGameSingleton<UserSessionManager>.GetInstance().AutoLogoutEvent += HandleAutoLogoutEvent;
			GameObjectGameSingleton<UserSessionManager>.GetInstance().LostConnectionEvent += HandleLostConnectionEvent;
			GameObjectGameSingleton<UserProfileManager>.GetInstance().ProfileUpdateFailed += HandleProfileUpdateFailed;					
			
			// The period is read once at construction and kept in the field.
			m_waitingInternetPeriod = CatalogManager.Shared.ConstantsManager.GetIntConstant("const.internet_restoring_period");
		}
		
		public void Die()
		{
			GameObjectGameSingleton<UserSessionManager>.GetInstance().AutoLogoutEvent -= HandleAutoLogoutEvent;
			GameObjectGameSingleton<UserSessionManager>.GetInstance().LostConnectionEvent -= HandleLostConnectionEvent;
			GameObjectGameSingleton<UserProfileManager>.GetInstance().ProfileUpdateFailed -= HandleProfileUpdateFailed;
		}
		
		private void HandleProfileUpdateFailed(UpdateProfileError error)
		{
			// Codes other than these three fall through with no alert.
			switch(error.Code)
			{
			case UpdateProfileError.ErrorCode.ProfileUpdatedOnAnotheDevice:
				m_messagesContainer.ShowAlert(Localization.Translate("IDS_AUTO_LOGOUT"), QuitApplication);
				break;
				
			case UpdateProfileError.ErrorCode.NotAuthorized:
				// An expired session goes back to the login scene instead of quitting.
				m_messagesContainer.ShowAlert(Localization.Translate("IDS_SESSION_EXPIRED"), LoadLoginLevel);
				break;
				
			case UpdateProfileError.ErrorCode.UnknownError:
				m_messagesContainer.ShowAlert(Localization.Translate("IDS_UNKNOWN_ERROR"), QuitApplication);
				break;
			}
		}
		
		private void HandleAutoLogoutEvent()
		{
			m_messagesContainer.ShowAlert(Localization.Translate("IDS_AUTO_LOGOUT"), new string[]{Localization.Translate("IDS_QUIT")}, delegate(int i) { QuitApplication(); });
		}
		
		private void HandleLostConnectionEvent()
		{
			if(NetworkHelper.IsInternetAvailable())
			{
				m_messagesContainer.ShowLostConnectionScreen(
					delegate { GameObjectGameSingleton<UserSessionManager>.GetInstance().RepeatNetworkRequest(); },
					delegate { QuitApplication(); });
			}
			else
			{
				// Retries only when the internet came back. If it did not, InternetManager runs
				// InternetLostCompletelyStrategy when one is set.
				InternetManager.GetInstance().OnInternetLost(delegate(bool isInternetAvailable) { 
					if(isInternetAvailable) 
					{
						GameObjectGameSingleton<UserSessionManager>.GetInstance().RepeatNetworkRequest();	
					}
				});
			}
		}
		
		private void LoadLoginLevel()
		{
			LOG.Debug("LoadLoginLevel");
			SceneLoader.LoadLoginLevel();
		}
		
		private void QuitApplication()
		{
			LOG.Debug("QuitApplication");
			AndroidNativeApp.Shared().QuitApplication();
		}
		
		public void RestoreInternetStrategy(Action callback)
		{
			LOG.Debug("RestoreInternetStrategy");
			// Seconds become milliseconds, so a period of 30 waits up to 30000 ms. The callback
			// runs whether the internet returned or the wait timed out, and InternetManager then
			// checks connectivity itself.
			InternetManager.GetInstance().WaitInternetRestored(m_waitingInternetPeriod * 1000, 
				(bool isInternetAvailable) => { callback(); });
		}
		
		public void InternetLostCompletelyStrategy()
		{
			LOG.Debug("InternetLostCompletelyStrategy");
			// Reached when the internet did not return, and ends the session through the session
			// manager.
			GameObjectGameSingleton<UserSessionManager>.GetInstance().EmergencyLogout();		
		}
	}
}
