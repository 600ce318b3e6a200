/*
 * Drives the login flow of the authorization scene. On Start it chooses between auto login and a
 * forced Facebook path, and every successful route ends in StartSession. StartSession tears down
 * an earlier session's managers, initializes them for the new profile and loads either the
 * minigame or the management scene. On the first pass it reads the startup URL and fetches the
 * server time before any login; later passes, with MainTimer already set, go straight to auto
 * login. Facebook routes log in as a guest first and then upgrade that guest profile. Two static
 * flags persist across instances: a pending profile reset, which is passed to each login call, and
 * whether a session is running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZennoNix.Authorization;
using ZennoNix.Common;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

public class AuthorizationLogicDirector : MonoBehaviour
{
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(AuthorizationLogicDirector));

    /// <summary>
    /// Matched as a plain substring anywhere in the startup URL, so a URL such as
    /// ...?reset_profile=true&amp;x=1 triggers ResetProfile.
    /// </summary>
    private static string s_profileResetGetRequest = "reset_profile=true";
    /// <summary>
    /// Set by ResetProfile and passed to every UserSessionManager login call in this class. Start
    /// clears it before reading the startup URL, and StartSession clears it again, so a reset
    /// applies to one successful login only.
    /// </summary>
    private static bool s_shouldResetProfile = false;
    /// <summary>
    /// Static, so it outlives this component across scene loads. StartSession reads it to tear down
    /// an earlier session before initializing a new one.
    /// </summary>
    private static bool s_isSessionStarted = false;

    /// <summary>
    /// Handles lost internet for this scene. It is told to Die when InitEmergencyEventsHandler
    /// replaces it or when this component is destroyed.
    /// </summary>
    private AuthorizationEmergencyEventsHandler m_emergencyEventsHandler;

    private void OnDestroy()
    {
        LOG.Debug("OnDestroy");
        if (m_emergencyEventsHandler != null)
        {
            m_emergencyEventsHandler.Die();
        }
        m_emergencyEventsHandler = null;
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held, so ResetProfile can run many times. Each
        // run only wipes PlayerPrefs again and re-sets the flag, which takes effect on the next
        // login call.
        if (Input.GetKey(KeyCode.F8))
        {
            ResetProfile();
        }
    }

    private void Start()
    {
        LOG.Debug("Start");
        AuthorizationGUIDirector.LogicDirector = this;
        // Drops any reset left pending from an earlier pass through this scene. ProcessStartupUrl
        // below may set it again.
        s_shouldResetProfile = false;
        ZennoNix.Resources.ResourceManager.Instance.UnloadAllLevels();
        InitEmergencyEventsHandler(AuthorizationGUIDirector.MessagesContainer);

        // MainTimer keeps its state across scene loads, so only the first pass reads the startup
        // URL and fetches server time. Later passes skip both and go straight to auto login.
        if (!MainTimer.IsInitialized)
        {
            LOG.Debug("Timer is NOT initialized, so it is needed to initialize it first");
            // The order matters. The URL is read first so that a requested reset is flagged before
            // any login, then the timer is seeded, then the chosen login runs.
            ProcessStartupUrl((forceFBLogin, urlString) =>
            {
                InitTimer(() =>
                {
                    if (forceFBLogin)
                    {
                        LOG.Debug("Begin processing forced fb login");
                        InsistedFBLogin(urlString);
                    }
                    else
                    {
                        LOG.Debug("Begin processing auto login");
                        BeginAutoLogin();
                    }
                });
            });
        }
        else
        {
            LOG.Debug("Timer is initialized, so we will begin authorization");
            BeginAutoLogin();
        }
    }

    public void OnGuest()
    {
        LOG.Debug("OnGuest");
        AuthorizationGUIDirector.ShowThrobber();
        // On success the guest profile goes straight to StartSession. On failure only an alert is
        // shown and no session starts.
        GameObjectGameSingleton<UserSessionManager>.GetInstance().LoginGuest(s_shouldResetProfile, result =>
        {
            AuthorizationGUIDirector.HideThrobber();
            StartSession(result.Profile);
        }, error =>
        {
            LOG.Error("Guest autorization has failed: " + error.Code + "/" + error.ErrorDescription);
            AuthorizationGUIDirector.HideThrobber();
            AuthorizationGUIDirector.MessagesContainer.ShowGuestLoginFailedAlert();
        });
    }

    /// <summary>
    /// Wraps the Facebook login of UserSessionManager. The throbber is hidden before either
    /// callback runs, and a null callback is skipped. The pending reset flag is passed on but not
    /// cleared here; StartSession clears it.
    /// </summary>
    public void OnFacebookWithCallbacks(Action<UPUser> successCallback, Action<FBLoginError> failedCallback)
    {
        LOG.Debug("OnFacebookWithCallbacks");
        AuthorizationGUIDirector.ShowThrobber();
        GameObjectGameSingleton<UserSessionManager>.GetInstance().LoginFacebook(s_shouldResetProfile, result =>
        {
            AuthorizationGUIDirector.HideThrobber();
            if (successCallback != null)
            {
                successCallback(result.Profile);
            }
        }, error =>
        {
            AuthorizationGUIDirector.HideThrobber();
            LOG.Error("FB autorization has failed: " + error.Code + "/" + error.ErrorDescription);
            if (failedCallback != null)
            {
                failedCallback(error);
            }
        });
    }

    public void OnFacebook()
    {
        LOG.Debug("OnFacebook");

        // Plain Facebook login used as a fallback. A cancel by the user stays silent, while any
        // other error shows the failure alert.
        Action fbLogin = () =>
        {
            OnFacebookWithCallbacks(profile =>
            {
                AuthorizationGUIDirector.HideThrobber();
                StartSession(profile);
            }, fbError =>
            {
                AuthorizationGUIDirector.HideThrobber();
                if (fbError.Code != FBLoginError.ErrorCode.UserCanceled)
                {
                    AuthorizationGUIDirector.MessagesContainer.ShowFBLoginFailedAlert();
                }
            });
        };

        AuthorizationGUIDirector.ShowThrobber();
        // A guest login comes first so that its profile can be upgraded to Facebook. If the guest
        // login fails, the plain Facebook login is tried instead.
        GameObjectGameSingleton<UserSessionManager>.GetInstance().LoginGuest(s_shouldResetProfile, result =>
        {
            LOG.Debug("Guest autorization has successed");
            GameObjectGameSingleton<UserSessionManager>.GetInstance().UpgradeGuestProfileToFB(result.Profile, false, upgradeResult =>
            {
                LOG.Debug("Guest profile has been upgraded to FB");
                AuthorizationGUIDirector.HideThrobber();
                StartSession(upgradeResult.Profile);
                // Runs after StartSession, which hands the upgraded profile to UserProfileManager
                // through InitSession, so the bonus goes to the new profile.
                GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeMoney(ZennoNix.ProfileManagerConstants.ProfileUpgradeBonus);
            }, upgradeError =>
            {
                // A cancel and an already existing profile are expected outcomes and are logged at
                // Debug level. Every other code is logged as an error.
                if (upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBAuthCancelled || upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBProfileAlreadyExist)
                {
                    LOG.Debug("Guest profile upgrading has failed: " + upgradeError.Code + "/" + upgradeError.ErrorDescription);
                }
                else
                {
                    LOG.Error("Guest profile upgrading has failed: " + upgradeError.Code + "/" + upgradeError.ErrorDescription);
                }

                // Each branch logs the guest out first. A cancel only hides the throbber, an
                // existing Facebook profile switches to a plain Facebook login into that profile,
                // and any other code shows the failure alert.
                if (upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBAuthCancelled)
                {
                    GameObjectGameSingleton<UserSessionManager>.GetInstance().Logout(() =>
                    {
                        AuthorizationGUIDirector.HideThrobber();
                    });
                }
                else if (upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBProfileAlreadyExist)
                {
                    GameObjectGameSingleton<UserSessionManager>.GetInstance().Logout(() =>
                    {
                        AuthorizationGUIDirector.HideThrobber();
                        fbLogin();
                    });
                }
                else
                {
                    GameObjectGameSingleton<UserSessionManager>.GetInstance().Logout(() =>
                    {
                        AuthorizationGUIDirector.HideThrobber();
                        AuthorizationGUIDirector.MessagesContainer.ShowFBLoginFailedAlert();
                    });
                }
            });
        }, error =>
        {
            LOG.Error("Guest autorization has failed: " + error.Code + "/" + error.ErrorDescription);
            AuthorizationGUIDirector.HideThrobber();
            fbLogin();
        });
    }

    /// <summary>
    /// Any earlier handler is told to Die before it is replaced, and the two strategies of the new
    /// handler are registered with InternetManager.
    /// </summary>
    private void InitEmergencyEventsHandler(MessagesGUIContainer messagesContainer)
    {
        if (m_emergencyEventsHandler != null)
        {
            m_emergencyEventsHandler.Die();
        }
        m_emergencyEventsHandler = new AuthorizationEmergencyEventsHandler(messagesContainer);
        InternetManager.GetInstance().Init(m_emergencyEventsHandler.RestoreInternetStrategy, m_emergencyEventsHandler.InternetLostCompletelyStrategy);
    }

    /// <summary>
    /// This is the common end point of every successful login path in this class.
    /// </summary>
    private void StartSession(UPUser profile)
    {
        LOG.Debug("StartSession");
        AuthorizationGUIDirector.ShowThrobber();

        // Clearing the flag here means a reset affects only the login that just succeeded. Later
        // logins in the same process keep the profile.
        if (s_shouldResetProfile)
        {
            s_shouldResetProfile = false;
        }

        // A session left over from an earlier pass is torn down first, because the flag is static,
        // and then the managers are initialized for the new profile.
        if (s_isSessionStarted)
        {
            FinalizeSession(profile);
        }
        InitSession(profile);

        // A profile at level 1 goes to the minigame scene; any other level loads the management
        // scene.
        if (profile.Profile.Level == 1)
        {
            LoadMinigGameScene();
        }
        else
        {
            LoadManagementScene();
        }
    }

    /// <summary>
    /// Marks the session as started. UserProfileManager receives the profile after the lottery and
    /// friends managers are initialized, and before the quest, sponsor, clients and Buy4Money
    /// managers.
    /// </summary>
    private void InitSession(UPUser profile)
    {
        s_isSessionStarted = true;
        ZennoNix.LotteryManager.SharedInstance.Init();
        FriendsManager.SharedInstance.Init();
        GameObjectGameSingleton<UserProfileManager>.GetInstance().SetProfile(profile);
        ZennoNix.Quests.QuestsManager.SharedInstance.Init();
        GameObjectGameSingleton<SponsorManager>.GetInstance().Init();
        GameObjectGameSingleton<ClientsManager>.GetInstance().Init();
        ZennoNix.Buy4MoneyManager.SharedInstance.Init();
    }

    /// <summary>
    /// Clears the session flag and resets the managers that InitSession initialized, apart from
    /// UserProfileManager, whose profile the next SetProfile replaces.
    /// </summary>
    private void FinalizeSession(UPUser profile)
    {
        s_isSessionStarted = false;
        ZennoNix.Quests.QuestsManager.SharedInstance.Reset();
        ZennoNix.LotteryManager.SharedInstance.Reset();
        GameObjectGameSingleton<SponsorManager>.GetInstance().Reset();
        GameObjectGameSingleton<ClientsManager>.GetInstance().Reset();
        ZennoNix.Buy4MoneyManager.SharedInstance.Reset();
        FriendsManager.SharedInstance.Reset();
    }

    private void LoadManagementScene()
    {
        ZennoNix.SceneLoader.ManagementSceneParams sceneParams = new ZennoNix.SceneLoader.ManagementSceneParams();
        ZennoNix.SceneLoader.LoadManagementScene(sceneParams);
    }

    private void LoadMinigGameScene()
    {
        Minigame.MiniGameParams gameParams = new Minigame.MiniGameParams();
        // Always starts at the location with key location.lakeMichigan, and the scene name is
        // taken from that location's XML model.
        gameParams.Location = ZennoNix.Catalog.CatalogManager.Shared.FishingLocationsManager.GetFishingLocation("location.lakeMichigan");
        gameParams.SceneName = gameParams.Location.XmlModel.Scene;
        ZennoNix.SceneLoader.LaunchMiniGame(gameParams);
    }

    /// <summary>
    /// Reads the app startup URL and calls ResetProfile when the URL contains the reset marker. It
    /// then passes the callback whether the URL is a user-to-user app request, together with the
    /// URL itself.
    /// </summary>
    private void ProcessStartupUrl(Action<bool, string> callback)
    {
        LOG.Debug("ProcessStartupUrl");
        AndroidNativeApp.Shared().GetAppStartupUrl(urlString =>
        {
            LOG.Debug("ProcessStartupUrl url: " + urlString);
            if (urlString.Contains(s_profileResetGetRequest))
            {
                ResetProfile();
            }
            bool shouldCloseFBApprequestEvents = ShouldCloseFBApprequestEvents(urlString);
            LOG.Debug("ProcessStartupUrl shouldCloseFBApprequestEvents: " + shouldCloseFBApprequestEvents);
            callback(shouldCloseFBApprequestEvents, urlString);
        });
    }

    /// <summary>
    /// Shows the loading screen, fetches the server time and seeds MainTimer with it. The
    /// completion callback runs only on the success path.
    /// </summary>
    private void InitTimer(Action completedCallback)
    {
        LOG.Debug("InitTimer");
        AuthorizationGUIDirector.ShowLoadingScreen();
        AuthorizationGUIDirector.ShowThrobber();
        GameObjectGameSingleton<UserSessionManager>.GetInstance().GetServerTime(serverTimeResult =>
        {
            AuthorizationGUIDirector.HideThrobber();
            MainTimer.InitTimer(serverTimeResult.Time);
            completedCallback();
        }, error =>
        {
            AuthorizationGUIDirector.HideThrobber();
            IxleNor.Debug.Assert(false, "InitTimer failed: " + error.Code + "/" + error.ErrorDescription);
        });
    }

    /// <summary>
    /// When auto login fails, the login screen is shown with its two actions wired to OnFacebook
    /// and OnGuest.
    /// </summary>
    private void BeginAutoLogin()
    {
        LOG.Debug("AuthorizationLogicDirector:BeginAutoLogin");
        AutoLogin(result =>
        {
            StartSession(result.Profile);
        }, error =>
        {
            AuthorizationGUIDirector.ShowLoginScreen(OnFacebook, OnGuest);
        });
    }

    /// <summary>
    /// Wraps UserSessionManager.AutoLogin with the loading screen and the throbber. The throbber is
    /// hidden before either callback runs.
    /// </summary>
    private void AutoLogin(Action<AutoLoginResult> successCallback, Action<AutoLoginError> failedCallback)
    {
        LOG.Debug("AuthorizationLogicDirector:AutoLogin");
        AuthorizationGUIDirector.ShowLoadingScreen();
        AuthorizationGUIDirector.ShowThrobber();
        GameObjectGameSingleton<UserSessionManager>.GetInstance().AutoLogin(s_shouldResetProfile, result =>
        {
            AuthorizationGUIDirector.HideThrobber();
            successCallback(result);
        }, error =>
        {
            AuthorizationGUIDirector.HideThrobber();
            failedCallback(error);
        });
    }

    /// <summary>
    /// Forced Facebook path for startup URLs that are user-to-user app requests. It uses the same
    /// guest-then-upgrade scheme as OnFacebook, but a cancel asks the user again, and the other
    /// failure paths return to the login screen.
    /// </summary>
    private void InsistedFBLogin(string urlString)
    {
        LOG.Debug("InsistedFBLogin");

        Action fbLogin = () =>
        {
            OnFacebookWithCallbacks(profile =>
            {
                AuthorizationGUIDirector.HideThrobber();
                StartSession(profile);
            }, fbError =>
            {
                AuthorizationGUIDirector.HideThrobber();
                if (fbError.Code != FBLoginError.ErrorCode.UserCanceled)
                {
                    AuthorizationGUIDirector.MessagesContainer.ShowFBLoginFailedAlert();
                }
                AuthorizationGUIDirector.ShowLoginScreen(OnFacebook, OnGuest);
            });
        };

        AuthorizationGUIDirector.ShowThrobber();
        GameObjectGameSingleton<UserSessionManager>.GetInstance().LoginGuest(s_shouldResetProfile, result =>
        {
            LOG.Debug("Guest autorization has successed");
            AuthorizationGUIDirector.HideThrobber();

            // Declared as null first so that the lambda can call itself when the user chooses to
            // retry from the alert.
            Action upgradeAction = null;
            upgradeAction = () =>
            {
                AuthorizationGUIDirector.ShowThrobber();
                GameObjectGameSingleton<UserSessionManager>.GetInstance().UpgradeGuestProfileToFB(result.Profile, false, upgradeResult =>
                {
                    LOG.Debug("Guest profile has been upgraded to FB");
                    AuthorizationGUIDirector.HideThrobber();
                    StartSession(upgradeResult.Profile);
                    GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ChangeMoney(ZennoNix.ProfileManagerConstants.ProfileUpgradeBonus);
                }, upgradeError =>
                {
                    if (upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBAuthCancelled || upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBProfileAlreadyExist)
                    {
                        LOG.Debug("Guest profile upgrading has failed: " + upgradeError.Code + "/" + upgradeError.ErrorDescription);
                    }
                    else
                    {
                        LOG.Error("Guest profile upgrading has failed: " + upgradeError.Code + "/" + upgradeError.ErrorDescription);
                    }

                    if (upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBAuthCancelled)
                    {
                        AuthorizationGUIDirector.HideThrobber();
                        // The first action retries the whole upgrade. The second logs the guest
                        // out and shows the login screen.
                        AuthorizationGUIDirector.ShowNeedFBLoginForFriendshipAlert(() =>
                        {
                            upgradeAction();
                        }, () =>
                        {
                            AuthorizationGUIDirector.ShowThrobber();
                            GameObjectGameSingleton<UserSessionManager>.GetInstance().Logout(() =>
                            {
                                AuthorizationGUIDirector.HideThrobber();
                                AuthorizationGUIDirector.ShowLoginScreen(OnFacebook, OnGuest);
                            });
                        });
                    }
                    else if (upgradeError.Code == GuestProfileUpgradeError.ErrorCode.FBProfileAlreadyExist)
                    {
                        // The throbber shown by upgradeAction stays visible until the logout
                        // finishes.
                        GameObjectGameSingleton<UserSessionManager>.GetInstance().Logout(() =>
                        {
                            AuthorizationGUIDirector.HideThrobber();
                            fbLogin();
                        });
                    }
                    else
                    {
                        GameObjectGameSingleton<UserSessionManager>.GetInstance().Logout(() =>
                        {
                            AuthorizationGUIDirector.HideThrobber();
                            AuthorizationGUIDirector.MessagesContainer.ShowFBLoginFailedAlert();
                            AuthorizationGUIDirector.ShowLoginScreen(OnFacebook, OnGuest);
                        });
                    }
                });
            };
            upgradeAction();
        }, error =>
        {
            LOG.Error("Guest autorization has failed: " + error.Code + "/" + error.ErrorDescription);
            AuthorizationGUIDirector.HideThrobber();
            // The guest login failed, so the plain Facebook login is tried directly.
            fbLogin();
        });
    }

    /// <summary>
    /// Wipes every PlayerPrefs key at once and flags that the next login call should reset the
    /// profile.
    /// </summary>
    private void ResetProfile()
    {
        LOG.Debug("User preferences has been deleted and profile will be reseted");
        PlayerPrefs.DeleteAll();
        s_shouldResetProfile = true;
    }

    /// <summary>
    /// Returns true only when the parsed URL has notif_t equal to app_request and app_request_type
    /// equal to user_to_user, compared exactly. For example,
    /// ?notif_t=app_request&amp;app_request_type=user_to_user gives true, while a missing key or a
    /// different value gives false.
    /// </summary>
    private bool ShouldCloseFBApprequestEvents(string urlString)
    {
        LOG.Debug("ShouldCloseFBApprequestEvents: " + urlString);
        Dictionary<string, string> parameters = IxleNor.Common.StringHelper.ParseUrlParameters(urlString);
        if (parameters.ContainsKey("notif_t") && parameters["notif_t"].Equals("app_request") && parameters.ContainsKey("app_request_type") && parameters["app_request_type"].Equals("user_to_user"))
        {
            return true;
        }
        return false;
    }

    private void CloseFBApprequestEvents(string urlString, string userID)
    {
        LOG.Debug("CloseFBApprequestEvents: " + urlString);
        Dictionary<string, string> parameters = IxleNor.Common.StringHelper.ParseUrlParameters(urlString);
        if (parameters.ContainsKey("notif_t") && parameters["notif_t"].Equals("app_request") && parameters.ContainsKey("app_request_type") && parameters["app_request_type"].Equals("user_to_user"))
        {
            if (!parameters.ContainsKey("request_ids") || parameters["request_ids"].Equals(string.Empty))
            {
                LOG.Error("Application startup url contains invalid apprequest parameters: " + urlString);
            }
            else
            {
                string accessToken = Facebook.instance.accessToken;
                string fbUserId = userID.Replace(ZennoNix.Catalog.CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix"), string.Empty);
                string[] requestIds = parameters["request_ids"].Split(',');
                IxleNor.ConfigReader configReader = new IxleNor.ConfigReader("_Configs/rest_del");
                string scriptUrl = configReader.GetValue("script_url");
                foreach (string requestId in requestIds)
                {
                    string currentID = requestId;
                    WWWController wwwController = gameObject.AddComponent<WWWController>();
                    wwwController.RequestUrl(string.Format("{0}?object_id={1}_{2}&access_token={3}", scriptUrl, requestId, fbUserId, accessToken), result =>
                    {
                        LOG.Debug("Deleting apprequest successful: " + currentID);
                        Destroy(wwwController);
                    }, err =>
                    {
                        LOG.Debug("Deleting apprequest failed: " + currentID + ", " + err);
                        Destroy(wwwController);
                    });
                }
            }
        }
    }
}
