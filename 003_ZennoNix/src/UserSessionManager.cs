/*
 * Fronts a ServicesInteractionManager that Start creates with this object's lost-connection and
 * auto-logout handlers. Most public methods forward to it, often wrapping the callbacks with debug
 * logging and letting callers pass null. Both logout paths raise LogoutEvent, reset the game
 * managers in FinalizeSession, then notify the service layer. Profile updates bump the profile
 * timestamp; on a NotAuthorized error they log in again with the broken session's type, then
 * either retry once or log the user out when the server copy is at least as new. Every forwarding
 * call needs Start to have run, since the service manager field stays null until then.
 */
using System;
using ZennoNix;
using ZennoNix.UserSession;
using ZennoNix.UserProfile;
using ZennoNix.Quests;

public class UserSessionManager : GameObjectGameSingleton<UserSessionManager>
{
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(UserSessionManager));

    /// <summary>
    /// Assigned only in Start; the properties and forwarding methods dereference it without a
    /// check.
    /// </summary>
    private ServicesInteractionManager m_servicesManager;

    public UserSessionManager()
    {
    }

    public event Action AutoLogoutEvent;
    public event Action LogoutEvent;
    /// <summary>
    /// When nothing subscribes, LostConnectionCallback retries the pending request itself instead
    /// of reporting the loss.
    /// </summary>
    public event Action LostConnectionEvent;

    #region Properties

    /// <summary>
    /// Read by IsUserAGuest, and by UpdateProfileWithReconnect to label the session as Facebook or
    /// guest.
    /// </summary>
    public ServicesInteractionManager.SocialAuthorizationState SocialAuthState
    {
        get { return m_servicesManager.SocialAuthState; }
    }

    public ServicesInteractionManager.AuthorizationState AuthState
    {
        get { return m_servicesManager.AuthState; }
    }

    public string ErrorMsg { get; private set; }

    public string ProfileTimeStamp { get; private set; }

    #endregion

    #region Initialization

    protected override void InitSingletonInstance()
    {
    }

    private void Start()
    {
        // The service layer calls back into these two handlers on a lost connection and on an
        // automatic logout.
        m_servicesManager = new ServicesInteractionManager(LostConnectionCallback, OnAutoLogoutCallback);
    }

    private void LostConnectionCallback()
    {
        LOG.Debug("LostConnectionCallback");
        // A subscriber takes full charge of the lost connection; only without one is
        // RepeatNetworkRequest scheduled through DelayedRoutineManager, with a delay argument of
        // 1000.
        if (LostConnectionEvent != null)
        {
            LostConnectionEvent.Invoke();
        }
        else
        {
            GameObjectGameSingleton<DelayedRoutineManager>.GetInstance().RunDelayed(() =>
            {
                RepeatNetworkRequest();
            }, 1000);
        }
    }

    private void OnAutoLogoutCallback()
    {
        LOG.Debug("OnAutoLogoutCallback");
        AutoLogoutEvent();
    }


    #endregion

    #region Support API

    public void GetServerTime(Action<GetServerTimeResult> resultHandler, Action<GetServerTimeError> errorHandler)
    {
        m_servicesManager.GetServerTime(resultHandler, errorHandler);
    }

    #endregion

    #region Authorization

    // METHODS
    public void AutoLogin(bool resetProfile, Action<ZennoNix.UserSession.AutoLoginResult> successCallback, Action<AutoLoginError> failedCallback)
    {
        // Each wrapper logs the outcome and drops it when the matching callback is null;
        // LoginGuest, LoginFacebook and UpgradeGuestProfileToFB follow the same pattern.
        m_servicesManager.AutoLogin(resetProfile, (result) =>
        {
            LOG.Debug("AutoLoginResult: " + result.Type);
            if (successCallback != null)
            {
                successCallback.Invoke(result);
            }
        }, (error) =>
        {
            LOG.Debug("AutoLoginError: " + error.Code + "/" + error.ErrorDescription);
            if (failedCallback != null)
            {
                failedCallback.Invoke(error);
            }
        });
    }

    public void LoginGuest(bool resetProfile, Action<GuestLoginResult> successCallback, Action<GuestLoginError> failedCallback)
    {
        m_servicesManager.LoginGuest(resetProfile, (result) =>
        {
            LOG.Debug("GuestLoginResult");
            if (successCallback != null)
            {
                successCallback.Invoke(result);
            }
        }, (error) =>
        {
            LOG.Debug("GuestLoginError: " + error.Code + "/" + error.ErrorDescription);
            if (failedCallback != null)
            {
                failedCallback.Invoke(error);
            }
        });
    }

    public void LoginFacebook(bool resetProfile, Action<ZennoNix.UserSession.FBLoginResult> successCallback, Action<FBLoginError> failedCallback)
    {
        m_servicesManager.LoginFacebook(resetProfile, (result) =>
        {
            LOG.Debug("FBLoginResult");
            if (successCallback != null)
            {
                successCallback.Invoke(result);
            }
        }, (error) =>
        {
            LOG.Debug("FBLoginError: " + error.Code + "/" + error.ErrorDescription);
            if (failedCallback != null)
            {
                failedCallback.Invoke(error);
            }
        });
    }

    /// <summary>
    /// Listeners run before FinalizeSession, while the game managers still hold session data; the
    /// service logout is sent after the local reset, and resultAction may be null.
    /// </summary>
    public void Logout(Action resultAction)
    {
        if (LogoutEvent != null)
        {
            LogoutEvent();
        }
        FinalizeSession();
        m_servicesManager.Logout(() =>
        {
            LOG.Debug("OnLogoutResult");
            if (resultAction != null)
            {
                resultAction.Invoke();
            }
        });
    }

    /// <summary>
    /// Same local teardown as Logout, but the service layer gets LogoutOffline, which takes no
    /// completion callback.
    /// </summary>
    public void LogoutOffile()
    {
        if (LogoutEvent != null)
        {
            LogoutEvent();
        }

        FinalizeSession();
        m_servicesManager.LogoutOffline();
    }

    public void UpdateProfile(UPUser profile, UPEvent eventToClose, Action<UpdateProfileResult> successCallback, Action<UpdateProfileError> failedCallback)
    {
        // The reconnect path compares against this bumped value: a local timestamp of 5 is sent as
        // 6, and if re-login returns a profile stamped 6 or higher, the update counts as made on
        // another device.
        profile.Profile.TimeStampt += 1;

        // The wrapper hands the reconnect path a failure delegate that is never null, which
        // matters because its timestamp branch invokes failedCallback without a check.
        UpdateProfileWithReconnect(profile, eventToClose, successCallback, (error) =>
        {
            if (failedCallback != null)
            {
                failedCallback.Invoke(error);
            }
        });
    }

    public void UpgradeGuestProfileToFB(UPUser profile, bool forceGuestProfileUpgrade, Action<GuestProfileUpgradeResult> successCallback, Action<GuestProfileUpgradeError> failedCallback)
    {
        m_servicesManager.UpgradeGuestProfileToFB(profile, forceGuestProfileUpgrade,
            (result) =>
            {
                LOG.Debug("GuestProfileUpgradeResult: " + result.Status);
                if (successCallback != null)
                {
                    successCallback.Invoke(result);
                }
            }, (error) =>
            {
                LOG.Debug("GuestProfileUpgradeError: " + error.Code + "/" + error.ErrorDescription);
                if (failedCallback != null)
                {
                    failedCallback.Invoke(error);
                }
            });
    }
    /// <summary>
    /// Plain pass-through with no logging; both handlers reach the service layer unchanged.
    /// </summary>
    public void ValidatePurchase(string serviceName, string purchaseToken, Action<ValidatePurchaseResult> resultHandler, Action<ValidatePurchaseError> errorHandler)
    {
        m_servicesManager.ValidatePurchase(serviceName, purchaseToken, resultHandler, errorHandler);
    }

    /// <summary>
    /// METHODS
    /// </summary>
    public void GetUserProfiles(string[] userIDs, Action<GetProfilesResult> resultHandler, Action<GetProfilesError> errorHandler)
    {
        m_servicesManager.GetUserProfiles(userIDs, resultHandler, errorHandler);
    }

    /// <summary>
    /// METHODS
    /// </summary>
    public void GetRandomUserProfiles(int maxCount, int fromLevel, int toLevel, UPUser profile, Action<GetProfilesResult> resultHandler, Action<GetProfilesError> errorHandler)
    {
        m_servicesManager.GetRandomUserProfiles(maxCount, fromLevel, toLevel, profile, resultHandler, errorHandler);
    }

    /// <summary>
    /// Also the retry that LostConnectionCallback schedules when no one handles
    /// LostConnectionEvent.
    /// </summary>
    public void RepeatNetworkRequest()
    {
        m_servicesManager.RepeatNetworkRequest();
    }

    /// <summary>
    /// Clears both pending delayed requests and queued future commands, so nothing queued runs
    /// after EmergencyLogout tears the session down.
    /// </summary>
    public void CancelDelayedAndFutureNetworkRequests()
    {
        m_servicesManager.CancelDelayedNetworkRequestsIfExists();
        m_servicesManager.EraseFutureCommands();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Runs on both logout paths and resets the quest, lottery, sponsor, client, purchase and user
    /// profile managers, with the user profile manager last.
    /// </summary>
    private void FinalizeSession()
    {
        QuestsManager.SharedInstance.Reset();
        LotteryManager.SharedInstance.Reset();

        GameObjectGameSingleton<SponsorManager>.GetInstance().Reset();
        GameObjectGameSingleton<ClientsManager>.GetInstance().Reset();
        Buy4MoneyManager.SharedInstance.Reset();

        GameObjectGameSingleton<UserProfileManager>.GetInstance().Reset();
    }

    /// <summary>
    /// One update attempt with no retry; the error log includes BrokenSessionType so the reconnect
    /// decision can be traced.
    /// </summary>
    private void UpdateProfileSimple(UPUser profile, UPEvent eventToClose, Action<UpdateProfileResult> successCallback, Action<UpdateProfileError> failedCallback)
    {
        m_servicesManager.UpdateProfile(profile, eventToClose,
            (result) =>
            {
                LOG.Debug("UpdateProfileResult");
                if (successCallback != null)
                {
                    successCallback.Invoke(result);
                }
            }, (error) =>
            {
                LOG.Debug("UpdateProfileError: " + error.Code + "/" + error.ErrorDescription + "/" +
                          error.BrokenSessionType);
                if (failedCallback != null)
                {
                    failedCallback.Invoke(error);
                }
            });
    }

    /// <summary>
    /// Metohod that detect cases when updating was failed because of broken session and try relogin user.
    /// </summary>
    private void UpdateProfileWithReconnect(UPUser profile, UPEvent eventToClose, Action<UpdateProfileResult> successCallback, Action<UpdateProfileError> failedCallback)
    {
        // Captured before the request from the current social state: FBAuthorized maps to Facebook
        // and anything else to Guest. It only labels the errors this method creates; the re-login
        // choice uses the error's own BrokenSessionType.
        UpdateProfileError.SessionType sessionType = m_servicesManager.SocialAuthState.Equals(ServicesInteractionManager.SocialAuthorizationState.FBAuthorized) ? UpdateProfileError.SessionType.Facebook : UpdateProfileError.SessionType.Guest;

        UpdateProfileSimple(profile, eventToClose, successCallback, (error) =>
        {
            LOG.Debug("UpdateProfileWithReconnect Failed: " + error.Code);

            // Only NotAuthorized starts a re-login; any other error code is passed on to
            // failedCallback.
            if (error.Code.Equals(UpdateProfileError.ErrorCode.NotAuthorized))
            {
                // Runs after a successful re-login with the server's profile. Example: with the
                // local stamp bumped to 6, a server stamp of 6 leads to logout and
                // ProfileUpdatedOnAnotheDevice, while a server stamp of 5 resends the update.
                Action<UPUser> sessionRestoreSuccess = (newProfile) =>
                {
                    LOG.Debug("OnUpdateProfileWithReconnect - session has been restored. Updating will be continued.");
                    if (newProfile.Profile.TimeStampt >= profile.Profile.TimeStampt)
                    {
                        // Logout(null) raises LogoutEvent and resets the managers before the
                        // failure is reported.
                        Logout(null);
                        failedCallback.Invoke(new UpdateProfileError(UpdateProfileError.ErrorCode.ProfileUpdatedOnAnotheDevice,
                                                                    "Profile has been updated on anothe device, so the user has been logged out from both devices", sessionType));
                    }
                    else
                    {
                        // The retry goes through UpdateProfileSimple, so a second NotAuthorized
                        // reaches failedCallback instead of starting another re-login.
                        UpdateProfileSimple(profile, eventToClose, successCallback, failedCallback);
                    }
                };

                // A failed re-login is reported as NotAuthorized, carrying the login's own error
                // description.
                Action<String> sessionRestoreFailed = (errorDescription) =>
                {
                    LOG.Debug("OnUpdateProfileWithReconnect - can not restore session.");
                    if (failedCallback != null)
                    {
                        failedCallback.Invoke(new UpdateProfileError(UpdateProfileError.ErrorCode.NotAuthorized, errorDescription, sessionType));
                    }
                };

                // Re-login passes false for resetProfile to the same public login methods that
                // callers use, so their logging applies here too.
                if (error.BrokenSessionType.Equals(UpdateProfileError.SessionType.Facebook))
                {
                    LoginFacebook(false, (result) =>
                    {
                        sessionRestoreSuccess(result.Profile);
                    }, (fbError) =>
                    {
                        sessionRestoreFailed(fbError.ErrorDescription);
                    });
                }
                else if (error.BrokenSessionType.Equals(UpdateProfileError.SessionType.Guest))
                {
                    LoginGuest(false, (result) =>
                    {
                        sessionRestoreSuccess(result.Profile);
                    }, (guestError) =>
                    {
                        sessionRestoreFailed(guestError.ErrorDescription);
                    });
                }
                else
                {
                    // Reached for SessionType.Unknown, the value that the single-argument
                    // UpdateProfileError constructor sets.
                    IxleNor.Debug.Assert(false, "Unexpected session type at update profile error processing.");
                }
            }
            else if (failedCallback != null)
            {
                failedCallback.Invoke(error);
            }
        });
    }

    #endregion


    public bool IsUserAGuest()
    {
        // True only for the Guest social state; FBAuthorized or any other state gives false.
        return SocialAuthState.Equals(ServicesInteractionManager.SocialAuthorizationState.Guest);
    }


    /// <summary>
    /// Cancels all pending network work first. An authorized user is then logged out offline
    /// without waiting for the server, and in both branches the login scene is loaded.
    /// </summary>
    public void EmergencyLogout()
    {
        LOG.Debug("EmergencyLogout");
        GameObjectGameSingleton<UserSessionManager>.GetInstance().CancelDelayedAndFutureNetworkRequests();
        if (AuthState == ServicesInteractionManager.AuthorizationState.Authorized)
        {
            LOG.Debug("EmergencyLogout: user will be logged out and login scene will be loaded");
            LogoutOffile();
            SceneLoader.LoadLoginLevel();
        }
        else
        {
            LOG.Debug("EmergencyLogout: user is already logged out, login scene will be loaded");
            SceneLoader.LoadLoginLevel();
        }
    }

}
