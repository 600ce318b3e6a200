/*
 * Runs login, logout, guest-to-Facebook upgrade, profile update and lookup, server time and
 * purchase validation through one command state machine. Public methods put their arguments and
 * the caller's result and error callbacks into a Hashtable context and call RunCommand. Only one
 * command executes at a time; the rest wait in FutureCommands. Each step ends in
 * CompleteEventHandler or FailedEventHandler. These switch on ExecutedCommand, update
 * SocialAuthState and AuthState, then enqueue the next step or invoke a caller callback. Finally
 * they run Idle to dequeue the next waiting command, while lost-connection failures park the
 * command in DelayedCommand until it is repeated or cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using IxleNor;
using IxleNor.Common;

using ZennoNix;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;
using JsonCSharpClassGenerator;
using Debug = IxleNor.Debug;

public class ServicesInteractionManager
{
    // PlayerPrefs keys definition constants.
    private const string _guestFlagKey              = "ZENNONIX_GUEST_USER";
    /// <summary>
    /// Both keys live in PlayerPrefs, so the guest flag and the device ID survive app restarts. The
    /// guest flag holds 1 or 0. The device ID holds a GUID string that GetDeviceID creates on first
    /// use and that is sent to the server on every guest and Facebook login.
    /// </summary>
    private const string _deviceIDKey               = "ZENNONIX_DEVICE_ID";

    // IDictionary keys definition constants.
    private const string _contextKeyErrorDescription                        = "error_description";
    private const string _contextKeyProfile                                 = "profile";
    private const string _contextKeyEventToClose                            = "eventToClose";
    private const string _contextKeyEvents                                  = "events";


    /// <summary>
    /// Shared steps such as PrepareProfile, UpdateProfile and FailedEventHandler learn which public
    /// request they serve from which of these handler keys the context holds. Each public method
    /// adds only its own handler keys.
    /// </summary>
    private const string _contextKeyValidatePurchaseResultHandler           = "ValidatePurchaseResultHandler";
    private const string _contextKeyGetServerTimeResultHandler              = "GetServerTimeResultHandler";
    private const string _contextKeyAutoLoginResultHandler                  = "AutoLoginResultHandler";
    private const string _contextKeyGuestLoginResultHandler                 = "GuestLoginResultHandler";
    private const string _contextKeyFBLoginResultHandler                    = "FBLoginResultHandler";
    /// <summary>
    /// Flags used during the guest upgrade. PrepareProfile writes IsFBProfileAlreadyExist when the
    /// Facebook account already has a profile, and the caller supplies ForceFBProfileUpgrade.
    /// ReloginFBProfileUpgrade is written when the upgrade is abandoned and the guest session is
    /// restored. The relogin key is only ever tested for being a bool; its value is never read.
    /// </summary>
    private const string _contextKeyIsFBProfileAlreadyExist                 = "IsFBProfileAlreadyExist";
    private const string _contextKeyForceFBProfileUpgrade                   = "ForceFBProfileUpgrade";
    private const string _contextKeyReloginFBProfileUpgrade                 = "ReloginFBProfileUpgrade";

    private const string _contextKeyGuestProfileUpgradeResultHandler        = "GuestProfileUpgradeResultHandler";
    private const string _contextKeyLogoutResultHandler                     = "LogoutResultHandler";
    private const string _contextKeyUpdateProfileResultHandler              = "UpdateProfileResultHandler";
    private const string _contextKeyGetProfilesResultHandler                = "GetProfilesResultHandler";
    private const string _contextKeyGetRandomProfilesResultHandler          = "GetRandomProfilesResultHandler";

    private const string _contextKeyValidatePurchaseErrorHandler            = "ValidatePurchaseErrorHandler";
    private const string _contextKeyGetServerTimeErrorHandler               = "GetServerTimeErrorHandler";
    private const string _contextKeyAutoLoginErrorHandler                   = "AutoLoginErrorHandler";
    private const string _contextKeyUpdateProfileErrorHandler               = "UpdateProfileErrorHandler";
    private const string _contextKeyGuestProfileUpgradeErrorHandler         = "GuestProfileUpgradeErrorHandler";
    private const string _contextKeyGuestLoginErrorHandler                  = "GuestLoginErrorHandler";
    private const string _contextKeyFBLoginErrorHandler                     = "FBLoginErrorHandler";
    private const string _contextKeyGetProfilesErrorHandler                 = "GetProfilesErrorHandler";
    private const string _contextKeyGetRandomProfilesErrorHandler           = "GetRandomProfilesErrorHandler";
    
    /// <summary>
    /// Data keys filled in as a request moves along. loginEventID feeds ServerLogout. profileJSON
    /// holds the server's login reply, or the requester's own profile JSON in the random-profiles
    /// flow. profilesArrayJSON holds GetUserProfiles' reply, and userName holds the Facebook first
    /// name.
    /// </summary>
    private const string _contextKeyLoginEventID                            = "loginEventID";
    private const string _contextKeyProfileJSON                             = "profileJSON";
    private const string _contextKeyProfilesArrayJSON                       = "profilesArrayJSON";
    private const string _contextKeyGuestProfile                            = "guest_profile";    
    private const string _contextKeyUserName                                = "userName";
    /// <summary>
    /// Every server failure callback stores a ServerAPIManager.ErrorCode under this key.
    /// FailedEventHandler reads it to spot lost connections and UpdateProfile's NotAuthorized case.
    /// </summary>
    private const string _contextKeyAPIErrorCode                            = "API_error_code";

    /// <summary>
    /// Either supplied by the caller of GetUserProfiles, or filled from the server's tournament
    /// event in the random-profiles flow.
    /// </summary>
    private const string _contextKeyUserIDs                                 = "userIDs";
    private const string _contextKeyRandomProfilesMaxCount                  = "randomProfilesMaxCount";
    private const string _contextKeyRandomProfilesFromLevel                 = "randomProfilesFromLevel";
    private const string _contextKeyRandomProfilesToLevel                   = "randomProfilesToLevel";
    /// <summary>
    /// When true, PrepareProfile discards the server's stored profile and starts a blank one for
    /// the same user ID.
    /// </summary>
    private const string _contextKeyResetProfile                            = "resetProfile";

    private const string _contextKeyServerTime                              = "serverTime";

    private const string _contextKeyServiceName                             = "serviceName";
    private const string _contextKeyPurchaseToken                           = "purchaseToken";

    private static log4net.ILog m_logger = log4net.LogManager.GetLogger(typeof(ServicesInteractionManager));

    // Commands should be executed in Async.
    private enum Command
    {
        /// <summary>
        /// Idle marks the machine as free. RunCommand starts a new command directly only while
        /// ExecutedCommand and DelayedCommand are both Idle. Running Idle itself is how a finished
        /// command hands over to the next queued one.
        /// </summary>
        Idle,
        GetServerTime,
        /// <summary>
        /// AutoLogin, AutoLogout and Logout are composite. They only enqueue their first real step
        /// and then complete themselves, so that step is dequeued next.
        /// </summary>
        AutoLogin,
        /// <summary>
        /// AutoLoginGuest succeeds only if the persisted guest flag is set. On failure,
        /// FailedEventHandler falls through to AutoLoginFB, which needs a still-valid Facebook
        /// session.
        /// </summary>
        AutoLoginGuest,
        AutoLoginFB,
        FBLogin,
        GuestLogin,
        /// <summary>
        /// ServerLogin and PrepareProfile are shared by every login path. The social step sets
        /// SocialAuthState, ServerLogin exchanges it for the server's account JSON, and
        /// PrepareProfile turns that JSON into a UPUser whose completion sets AuthState.
        /// </summary>
        ServerLogin,
        ServerLogout,
        PrepareProfile,
        Logout,
        AutoLogout,
        LogoutGuest,
        LogoutFB,
        UpdateProfile,
        UpgradeProfile,
        GetUserProfiles,
        GetRandomUserProfileIDs,
        ValidatePurchase
    };

    /// <summary>
    /// The command that failed with a lost connection, and its context, kept for
    /// RepeatNetworkRequest. While DelayedCommand is not Idle, RunCommand queues every new command
    /// and never dequeues, so all traffic waits for a retry or a cancel.
    /// </summary>
    private Command DelayedCommand { get; set; }
    private Hashtable DelayedContext { get; set; }

    public enum SocialAuthorizationState
    {
        NotAuthorized,
        Guest,
        FBAuthorized
    };

    public enum AuthorizationState
    {
        NotAuthorized,
        Authorized
    };

    /// <summary>
    /// SocialAuthState tracks the guest or Facebook identity, and AuthState tracks the server
    /// session. Logins set the first before ServerLogin and the second when PrepareProfile
    /// completes; the asserts in RunCommand rely on this order.
    /// </summary>
    public SocialAuthorizationState SocialAuthState { get; private set; }
    public AuthorizationState AuthState { get; private set; }
    /// <summary>
    /// The command in flight. The completion and failure handlers branch on it, so it must still
    /// name the finished step when they run.
    /// </summary>
    private Command ExecutedCommand { get; set; }
    /// <summary>
    /// Non-generic FIFO queue of Pair&lt;Command, Hashtable&gt; entries. Every access locks the
    /// queue object itself.
    /// </summary>
    private Queue FutureCommands { get; set; }

    /// <summary>
    /// Holds the text of the latest Facebook login, Graph request or server login failure.
    /// </summary>
    public string ErrorMsg { get; private set; }
    public string ProfileTimeStamp { get; private set; }

    /// <summary>
    /// m_lostConnectionCallback fires when a request is parked for retry. m_autoLogoutCallback
    /// serves as the logout result handler when another device logs in.
    /// </summary>
    private Action m_lostConnectionCallback;
    private Action m_autoLogoutCallback;
    /// <summary>
    /// The server's login event for this device's ID, kept up to date by ServerLoginEventsHandler.
    /// Its ID is sent by ServerLogout, and its Time is compared with logins from other devices.
    /// </summary>
    private UPLoginEvent m_loginEvent;
    /// <summary>
    /// True from UpgradeGuestProfileToFB until the upgrade's result or error handler runs. While it
    /// is set, public UpdateProfile calls are answered at once without reaching the server.
    /// </summary>
    private bool m_isProfileUpgrading;

    /// <summary>
    /// Initialises the Facebook binding and subscribes to the singleton ServerEventsManager's login
    /// events. It then starts fully logged out and idle, with an empty queue and no parked request.
    /// </summary>
    public ServicesInteractionManager(Action lostConnectionCallback, Action autoLogoutCallback)
    {
        m_lostConnectionCallback = lostConnectionCallback;
        m_autoLogoutCallback = autoLogoutCallback;
        InitFB();
        GameObjectGameSingleton<ServerEventsManager>.GetInstance().LoginEventsHandler += ServerLoginEventsHandler;

        SocialAuthState = SocialAuthorizationState.NotAuthorized;
        AuthState       = AuthorizationState.NotAuthorized;
        ExecutedCommand = Command.Idle;
        FutureCommands  = new Queue();
        DelayedCommand  = Command.Idle;
        DelayedContext  = null;
        m_isProfileUpgrading = false;
    }

    #region Result and error handlers
    /// <summary>
    /// Success continuation for every command, keyed on ExecutedCommand. A chain step calls
    /// RunCommand for its next step while ExecutedCommand is still busy, so that step is enqueued
    /// rather than run. The final RunCommand(Idle) frees the machine and dequeues it. Because the
    /// queue is FIFO, commands queued earlier by callers run before the chain's next step. Terminal
    /// steps invoke the caller's handler from the context instead.
    /// </summary>
    private void CompleteEventHandler(Hashtable context)
    {
        switch (ExecutedCommand)
        {
            case Command.GetServerTime:
                Debug.Assert(context != null && context.ContainsKey(_contextKeyGetServerTimeResultHandler) && context[_contextKeyGetServerTimeResultHandler] is Action<GetServerTimeResult>);
                Debug.Assert(context.ContainsKey(_contextKeyServerTime) && context[_contextKeyServerTime] is DateTime);
                ((Action<GetServerTimeResult>)context[_contextKeyGetServerTimeResultHandler]).Invoke(new GetServerTimeResult((DateTime)context[_contextKeyServerTime]));
                break;

            // All four social login steps converge here: they record which identity was obtained,
            // then hand the same context to ServerLogin.
            case Command.AutoLoginGuest:
                SocialAuthState = SocialAuthorizationState.Guest;
                RunCommand(Command.ServerLogin, context);
                break;

            case Command.AutoLoginFB:
                SocialAuthState = SocialAuthorizationState.FBAuthorized;
                RunCommand(Command.ServerLogin, context);
                break;

            case Command.GuestLogin:
                SocialAuthState = SocialAuthorizationState.Guest;
                RunCommand(Command.ServerLogin, context);
                break;

            case Command.FBLogin:
                SocialAuthState = SocialAuthorizationState.FBAuthorized;
                RunCommand(Command.ServerLogin, context);
                break;

            // LoginOnServerSuccess has stored the server's account JSON under profileJSON for the
            // PrepareProfile step.
            case Command.ServerLogin:
                RunCommand(Command.PrepareProfile, context);
                break;

            case Command.PrepareProfile:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                Debug.Assert(context != null && context.ContainsKey(_contextKeyProfile) && context[_contextKeyProfile] is UPUser);
                Debug.Assert(AuthState.Equals(AuthorizationState.NotAuthorized));

                // A context carrying the guest-upgrade error handler marks this PrepareProfile as
                // part of UpgradeGuestProfileToFB. The relogin key appears only on the second
                // pass, after the Facebook account proved to be taken and the guest session is
                // being restored.
                bool isGuestProfileUpgrade      = false;
                bool isReloginAfterGuestProfileUpgradeFail = false;
                if (context.ContainsKey(_contextKeyGuestProfileUpgradeErrorHandler) && context[_contextKeyGuestProfileUpgradeErrorHandler] is Action<GuestProfileUpgradeError>)
                {
                    isGuestProfileUpgrade = true;
                    if(context.ContainsKey(_contextKeyReloginFBProfileUpgrade) && context[_contextKeyReloginFBProfileUpgrade] is bool)
                    {
                        isReloginAfterGuestProfileUpgradeFail = true;
                    }
                    Debug.Assert(context.ContainsKey(_contextKeyForceFBProfileUpgrade) && context[_contextKeyForceFBProfileUpgrade] is bool);
                }

                m_logger.Debug("PrepareProfile Result Handler, IsGuestProfileUpgrade: " + isGuestProfileUpgrade + 
                               "/IsReloginAfterGuestProfileUpgradeFail: " + isReloginAfterGuestProfileUpgradeFail);

                UPUser profile = (UPUser) context[_contextKeyProfile];
                // AuthState is set before events and handlers run, so those callbacks already see
                // an authorised session.
                AuthState = AuthorizationState.Authorized;

                // Server events from the login reply are forwarded, except on the guest re-login
                // pass of an abandoned upgrade.
                if(!isReloginAfterGuestProfileUpgradeFail && context.ContainsKey(_contextKeyEvents) && context[_contextKeyEvents] is UPEvent[])
                {
                    GameObjectGameSingleton<ServerEventsManager>.GetInstance().ProcessEventsAfterLogin((UPEvent[])context[_contextKeyEvents]);
                }

                // Plain logins end here with the caller's result handler. Upgrades continue to
                // UpdateProfile, or first to the Facebook logout below when the Facebook account
                // already has a profile and the upgrade was not forced.
                if (!isGuestProfileUpgrade)
                {
                    // Result handlers are tried in this order. For AutoLogin the login type comes
                    // from SocialAuthState; for example, a saved Facebook session reached through
                    // AutoLoginFB gives LoginType.Facebook.
                    if (context != null && context.ContainsKey(_contextKeyAutoLoginResultHandler) && context[_contextKeyAutoLoginResultHandler] is Action<AutoLoginResult>)
                    {
                        AutoLoginResult.LoginType loginType = SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized) ? AutoLoginResult.LoginType.Facebook : AutoLoginResult.LoginType.Guest;
                        ((Action<AutoLoginResult>)context[_contextKeyAutoLoginResultHandler]).Invoke(new AutoLoginResult(profile, loginType));
                    }
                    else if (context != null && context.ContainsKey(_contextKeyGuestLoginResultHandler) && context[_contextKeyGuestLoginResultHandler] is Action<GuestLoginResult>)
                    {
                        ((Action<GuestLoginResult>)context[_contextKeyGuestLoginResultHandler]).Invoke(new GuestLoginResult(profile));
                    }
                    else if (context != null && context.ContainsKey(_contextKeyFBLoginResultHandler) && context[_contextKeyFBLoginResultHandler] is Action<FBLoginResult>)
                    {
                        ((Action<FBLoginResult>)context[_contextKeyFBLoginResultHandler]).Invoke(new FBLoginResult(profile));
                    }
                    else Debug.Assert(false, "Unexpected Result handler at PrepareProfile CompleteEventHandler.");
                }
                else
                {
                    // If upgrade to FB has been forced, FB session should be terminated.
                    if (context.ContainsKey(_contextKeyIsFBProfileAlreadyExist) && context[_contextKeyIsFBProfileAlreadyExist] is bool && (bool) context[_contextKeyIsFBProfileAlreadyExist] && 
                        !(bool) context[_contextKeyForceFBProfileUpgrade] && !isReloginAfterGuestProfileUpgradeFail)
                    {
                        // Unforced upgrade onto a Facebook account that already has a profile: the
                        // context is marked for re-login and Facebook is logged out. LogoutFB's
                        // completion runs ServerLogout or, with no login event, GuestLogin.
                        // ServerLogout's completion also reaches GuestLogin, because no logout
                        // handler is in this context. The guest chain ends in UpdateProfile, which
                        // reports FBProfileAlreadyExist.
                        context.Add(_contextKeyReloginFBProfileUpgrade, true);
                        RunCommand(Command.LogoutFB, context);
                    }
                    else RunCommand(Command.UpdateProfile, context);
                }
                break;

            // Shared by Logout, AutoLogout and the abandoned upgrade. With a known login event,
            // the server session is closed first; without one, only local state is reset. Logout
            // and AutoLogout contexts carry a logout handler. The upgrade context has none, so it
            // continues with GuestLogin to restore the guest session.
            case Command.LogoutGuest:
            case Command.LogoutFB:
                m_logger.Debug("CompleteEventHandler:Command.LogoutFB/Guest");
                Debug.Assert(context != null && (context.ContainsKey(_contextKeyLogoutResultHandler) && context[_contextKeyLogoutResultHandler] is Action ||
                                                 context.ContainsKey(_contextKeyGuestProfileUpgradeErrorHandler) && context[_contextKeyGuestProfileUpgradeErrorHandler] is Action<GuestProfileUpgradeError>));
                SocialAuthState = SocialAuthorizationState.NotAuthorized;
                if(m_loginEvent != null)
                {
                    // ServerLogout reads this ID and sends it to the server.
                    context.Add(_contextKeyLoginEventID, m_loginEvent.ID);
                    RunCommand(Command.ServerLogout, context);
                }
                else
                {
                    AuthState = AuthorizationState.NotAuthorized;
                    if(context.ContainsKey(_contextKeyLogoutResultHandler))
                    {
                        ((Action)context[_contextKeyLogoutResultHandler]).Invoke();
                    }
                    else RunCommand(Command.GuestLogin, context);
                }
                break;

            // Same ending as the no-login-event branch of the social logout, reached after the
            // server session has been closed and with the login event forgotten.
            case Command.ServerLogout:
                Debug.Assert(context != null && (context.ContainsKey(_contextKeyLogoutResultHandler) && context[_contextKeyLogoutResultHandler] is Action ||
                                                 context.ContainsKey(_contextKeyGuestProfileUpgradeErrorHandler) && context[_contextKeyGuestProfileUpgradeErrorHandler] is Action<GuestProfileUpgradeError>));
                AuthState = AuthorizationState.NotAuthorized;
                m_loginEvent = null;
                if(context.ContainsKey(_contextKeyLogoutResultHandler))
                {
                    ((Action)context[_contextKeyLogoutResultHandler]).Invoke();
                }
                else RunCommand(Command.GuestLogin, context);
                break;

            // UpgradeProfile only dropped the guest session locally. The Facebook login that
            // follows carries the upgrade context through ServerLogin and PrepareProfile.
            case Command.UpgradeProfile:
                RunCommand(Command.FBLogin, context);
                break;

            // Ends both a plain profile update and a guest upgrade; the handler key tells them
            // apart.
            case Command.UpdateProfile:
                Debug.Assert(context != null && context.ContainsKey(_contextKeyProfile) && context[_contextKeyProfile] is UPUser);
                if (context.ContainsKey(_contextKeyUpdateProfileResultHandler) && context[_contextKeyUpdateProfileResultHandler] is Action<UpdateProfileResult>)
                {
                    ((Action<UpdateProfileResult>)context[_contextKeyUpdateProfileResultHandler]).Invoke(new UpdateProfileResult());
                }
                else if (context.ContainsKey(_contextKeyGuestProfileUpgradeResultHandler) && context[_contextKeyGuestProfileUpgradeResultHandler] is Action<GuestProfileUpgradeResult>)
                {
                    // FB profile is defined in server, but device is authorized in guest mode. Guest autologin flag will be reseted and guest id will be reseted.
                    if(context.ContainsKey(_contextKeyReloginFBProfileUpgrade) && context[_contextKeyReloginFBProfileUpgrade] is bool)
                    {
                        ((Action<GuestProfileUpgradeError>)context[_contextKeyGuestProfileUpgradeErrorHandler]).Invoke(new GuestProfileUpgradeError(GuestProfileUpgradeError.ErrorCode.FBProfileAlreadyExist));
                        // Cleared after every upgrade outcome, so later UpdateProfile calls reach
                        // the server again.
                        m_isProfileUpgrading = false;
                    }
                    else
                    {
                        // Upgrade to FB mode has been successful, now guest mode should be disabled.
                        m_logger.Debug("Guest user autologin prefs and guest id will be deleted");
                        // After a successful upgrade, clearing the flag stops AutoLoginGuest from
                        // picking the guest path again. Forgetting the ID makes a later guest
                        // login send a newly generated device ID.
                        SetGuestFlag(false);
                        ForgetDeviceID();

                        ((Action<GuestProfileUpgradeResult>)context[_contextKeyGuestProfileUpgradeResultHandler]).Invoke(new GuestProfileUpgradeResult(
                            GuestProfileUpgradeResult.UpgradeStatus.Upgraded, 
                            (UPUser) context[_contextKeyProfile])
                        );
                        m_isProfileUpgrading = false;
                    }
                }
                else Debug.Assert(false, "Unexpected Result handler at UpdateProfile CompleteEventHandler.");
                break;

            // Reached by direct GetUserProfiles requests and as the second step of
            // GetRandomUserProfiles. The handler key decides which caller is answered; both get
            // the same deserialized profiles.
            case Command.GetUserProfiles:
                Debug.Assert(context != null && context.ContainsKey(_contextKeyProfilesArrayJSON) && context[_contextKeyProfilesArrayJSON] is string);
                UPUsersArray usersArray = UPUsersArray.DeserializeFromJSON((string)context[_contextKeyProfilesArrayJSON]);
                if (context.ContainsKey(_contextKeyGetProfilesResultHandler) && context[_contextKeyGetProfilesResultHandler] is Action<GetProfilesResult>)
                {
                    ((Action<GetProfilesResult>)context[_contextKeyGetProfilesResultHandler]).Invoke(new GetProfilesResult(usersArray.UserProfiles));
                }
                else if (context.ContainsKey(_contextKeyGetRandomProfilesResultHandler) && context[_contextKeyGetRandomProfilesResultHandler] is Action<GetProfilesResult>)
                {
                    ((Action<GetProfilesResult>)context[_contextKeyGetRandomProfilesResultHandler]).Invoke(new GetProfilesResult(usersArray.UserProfiles));
                }
                else Debug.Assert(false, "Unexpected Result handler at GetUserProfiles CompleteEventHandler.");
                break;

            // First step of the random-profiles flow. If the server's event lists zero IDs, the
            // caller gets an empty UPUser array and no second request is made. Otherwise the IDs
            // go on to GetUserProfiles.
            case Command.GetRandomUserProfileIDs:
                Debug.Assert(context != null && context.ContainsKey(_contextKeyGetRandomProfilesResultHandler) && context[_contextKeyGetRandomProfilesResultHandler] is Action<GetProfilesResult>);
                Debug.Assert(context.ContainsKey(_contextKeyUserIDs) && context[_contextKeyUserIDs] is string[]);
            
                if (((string[]) context[_contextKeyUserIDs]).Length == 0)
                {
                    ((Action<GetProfilesResult>)context[_contextKeyGetRandomProfilesResultHandler]).Invoke(new GetProfilesResult(new UPUser[0]));
                }
                else RunCommand(Command.GetUserProfiles, context);
                break;

            case Command.ValidatePurchase:
                Debug.Assert(context != null && context.ContainsKey(_contextKeyValidatePurchaseResultHandler) && context[_contextKeyValidatePurchaseResultHandler] is Action<ValidatePurchaseResult>);
                ((Action<ValidatePurchaseResult>)context[_contextKeyValidatePurchaseResultHandler]).Invoke(new ValidatePurchaseResult());
                break;

            default: break;
        }
        // Runs after every case, including those that answered a caller. It sets ExecutedCommand
        // to Idle and, unless a request is parked, starts the oldest queued command.
        RunCommand(Command.Idle, null);
    }

    /// <summary>
    /// Failure continuation, keyed on ExecutedCommand. The error text comes from the context and
    /// defaults to "UnknownError" when no description was stored. Branches are checked in order:
    /// lost connection first, then command-specific cases, then a generic branch that picks the
    /// caller's error handler from the handler key the context carries.
    /// </summary>
    private void FailedEventHandler(Hashtable context)
    {
        String errorDescription = context != null && context.ContainsKey(_contextKeyErrorDescription) && context[_contextKeyErrorDescription] is string ? (string)context[_contextKeyErrorDescription] : "UnknownError";
        // A lost connection is recognised from Facebook error text or from the server's
        // LostConnection code, and only for the network commands listed. Example: GetServerTime
        // fails with LostConnection. It is parked with its context and the lost-connection
        // callback fires. The trailing RunCommand(Idle) then starts nothing, because
        // DelayedCommand is not Idle.
        if ((IsFBLostConnectionError(errorDescription) ||
            context.ContainsKey(_contextKeyAPIErrorCode) && context[_contextKeyAPIErrorCode] is ServerAPIManager.ErrorCode && 
            ((ServerAPIManager.ErrorCode)context[_contextKeyAPIErrorCode]).Equals(ServerAPIManager.ErrorCode.LostConnection)) &&
                (
                    ExecutedCommand.Equals(Command.GetServerTime)   ||
                    ExecutedCommand.Equals(Command.ServerLogin)     ||
                    ExecutedCommand.Equals(Command.AutoLogin)       ||
                    ExecutedCommand.Equals(Command.AutoLoginFB)     ||
                    ExecutedCommand.Equals(Command.AutoLoginGuest)  ||
                    ExecutedCommand.Equals(Command.FBLogin)         ||
                    ExecutedCommand.Equals(Command.GuestLogin)      ||
                    ExecutedCommand.Equals(Command.UpdateProfile)   ||
                    ExecutedCommand.Equals(Command.ValidatePurchase) ||
                    ExecutedCommand.Equals(Command.GetRandomUserProfileIDs)  ||
                    ExecutedCommand.Equals(Command.GetUserProfiles)
                )
            )
        {
            m_logger.Debug("FB/Server connection is lost, user will be asked to repeat");
            DelayedCommand = ExecutedCommand;
            DelayedContext = context;
            m_lostConnectionCallback();
        }
        else if(ExecutedCommand.Equals(Command.AutoLogout)  ||
                ExecutedCommand.Equals(Command.Logout))
        {
        }
        else if(ExecutedCommand.Equals(Command.AutoLoginGuest))
        {
            // No stored guest flag: AutoLogin falls back to a saved Facebook session, reusing the
            // same context.
            RunCommand(Command.AutoLoginFB, context);
        }
        else if (ExecutedCommand.Equals(Command.LogoutFB) || ExecutedCommand.Equals(Command.LogoutGuest))
        {
            // A failed social logout still closes the server session and continues as though the
            // social logout had worked.
            SocialAuthState = SocialAuthorizationState.NotAuthorized;
            RunCommand(Command.ServerLogout, context);
        }
        else if (ExecutedCommand.Equals(Command.ValidatePurchase))
        {
            Debug.Assert(context != null && context.ContainsKey(_contextKeyValidatePurchaseErrorHandler) && context[_contextKeyValidatePurchaseErrorHandler] is Action);
            ((Action<ValidatePurchaseError>)context[_contextKeyValidatePurchaseErrorHandler]).Invoke(new ValidatePurchaseError(ValidatePurchaseError.ErrorCode.UnknownError));
        }
        else if (ExecutedCommand.Equals(Command.ServerLogout))
        {
            // If invalid session: just forget authorization.
            Debug.Assert(context != null && (context.ContainsKey(_contextKeyLogoutResultHandler) && context[_contextKeyLogoutResultHandler] is Action ||
                                             context.ContainsKey(_contextKeyGuestProfileUpgradeErrorHandler) && context[_contextKeyGuestProfileUpgradeErrorHandler] is Action<GuestProfileUpgradeError>));
            // The local session is dropped even though the server call failed.
            AuthState = AuthorizationState.NotAuthorized;
            m_loginEvent = null;
            ((Action)context[_contextKeyLogoutResultHandler]).Invoke();
            if(context.ContainsKey(_contextKeyLogoutResultHandler))
            {
                ((Action)context[_contextKeyLogoutResultHandler]).Invoke();
            }
            else RunCommand(Command.GuestLogin, context);
        }
        else if (ExecutedCommand.Equals(Command.GetRandomUserProfileIDs))
        {
            // A failed request for random IDs goes straight to the random-profiles error handler
            // with UnknownError.
            Debug.Assert(context != null && context.ContainsKey(_contextKeyGetRandomProfilesErrorHandler) && context[_contextKeyGetRandomProfilesErrorHandler] is Action<GetProfilesError>);
            ((Action<GetProfilesError>)context[_contextKeyGetRandomProfilesErrorHandler]).Invoke(new GetProfilesError(GetProfilesError.ErrorCode.UnknownError));
        }
        else if (ExecutedCommand.Equals(Command.GetServerTime))
        {
            Debug.Assert(context != null && context.ContainsKey(_contextKeyGetServerTimeErrorHandler) && context[_contextKeyGetServerTimeErrorHandler] is Action<GetServerTimeError>);
            ((Action<GetServerTimeError>)context[_contextKeyGetServerTimeErrorHandler]).Invoke(new GetServerTimeError(GetServerTimeError.ErrorCode.UnknownError));
        }
        else if (ExecutedCommand.Equals(Command.AutoLogin)  ||
                 ExecutedCommand.Equals(Command.AutoLoginFB) ||
                 ExecutedCommand.Equals(Command.GuestLogin) ||
                 ExecutedCommand.Equals(Command.FBLogin) ||
                 ExecutedCommand.Equals(Command.ServerLogin) ||
                 ExecutedCommand.Equals(Command.PrepareProfile) ||
                 ExecutedCommand.Equals(Command.UpdateProfile) ||
                 ExecutedCommand.Equals(Command.UpgradeProfile) ||
                 ExecutedCommand.Equals(Command.GetUserProfiles))
        {
            // Separates failures inside PrepareProfile, such as unparsable account JSON, from
            // social or network failures, which get UnknownError or a more specific code.
            bool profilePreparationError = false;
            if (ExecutedCommand.Equals(Command.PrepareProfile)) profilePreparationError = true;

            if (context.ContainsKey(_contextKeyAutoLoginErrorHandler) && context[_contextKeyAutoLoginErrorHandler] is Action<AutoLoginError>)
            {
                SocialAuthState = SocialAuthorizationState.NotAuthorized;
                AutoLoginError.ErrorCode errorCode;
                string errorMsg;
                // AutoLoginFB is the last fallback of AutoLogin, so failing here means neither a
                // guest flag nor a valid Facebook session was stored.
                if(ExecutedCommand.Equals(Command.AutoLoginFB))
                {
                    errorCode   = AutoLoginError.ErrorCode.InvalidSavedSession;
                    errorMsg    = "Guest and FB session has not been stored.";
                }
                else if(profilePreparationError)
                {
                    errorCode   = AutoLoginError.ErrorCode.ProfilePreparationError;
                    errorMsg    = errorDescription;
                }
                else
                {
                    errorCode   = AutoLoginError.ErrorCode.UnknownError;
                    errorMsg    = errorDescription;
                }
                ((Action<AutoLoginError>)context[_contextKeyAutoLoginErrorHandler]).Invoke(new AutoLoginError(errorCode, errorMsg));
            }
            else if (context.ContainsKey(_contextKeyGuestLoginErrorHandler) && context[_contextKeyGuestLoginErrorHandler] is Action<GuestLoginError>)
            {
                SocialAuthState = SocialAuthorizationState.NotAuthorized;
                GuestLoginError.ErrorCode errorCode;
                if(profilePreparationError)
                {
                    errorCode   = GuestLoginError.ErrorCode.ProfilePreparationError;
                }
                else
                {
                    errorCode   = GuestLoginError.ErrorCode.UnknownError;
                }
                ((Action<GuestLoginError>)context[_contextKeyGuestLoginErrorHandler]).Invoke(new GuestLoginError(errorCode, errorDescription));
            }
            else if (context.ContainsKey(_contextKeyFBLoginErrorHandler) && context[_contextKeyFBLoginErrorHandler] is Action<FBLoginError>)
            {
                SocialAuthState = SocialAuthorizationState.NotAuthorized;
                FBLoginError.ErrorCode errorCode;
                if(profilePreparationError)
                {
                    errorCode   = FBLoginError.ErrorCode.ProfilePreparationError;
                }
                else if(IsFBDialogCancelled(errorDescription))
                {
                    // Example: a description containing "cancelled" in any letter case maps to
                    // UserCanceled. "canceled" spelled with one l does not match and maps to
                    // UnknownError.
                    errorCode   = FBLoginError.ErrorCode.UserCanceled;
                }
                else
                {
                    errorCode   = FBLoginError.ErrorCode.UnknownError; 
                }
                ((Action<FBLoginError>)context[_contextKeyFBLoginErrorHandler]).Invoke(new FBLoginError(errorCode, errorDescription));
            }
            else if (context.ContainsKey(_contextKeyUpdateProfileErrorHandler) && context[_contextKeyUpdateProfileErrorHandler] is Action<UpdateProfileError>)
            {
                // Only public UpdateProfile adds this handler, and its failure callback always
                // stores the API code before calling here.
                ServerAPIManager.ErrorCode apiErrorCode = (ServerAPIManager.ErrorCode)context[_contextKeyAPIErrorCode];
                UpdateProfileError.ErrorCode errorCode = UpdateProfileError.ErrorCode.UnknownError;
                UpdateProfileError.SessionType sessionType = UpdateProfileError.SessionType.Unknown;
                // An expired server session drops both states. sessionType is read before the
                // reset; for example, a Facebook-authorised session yields SessionType.Facebook.
                // The message passed on is the error code's name, not the description.
                if (apiErrorCode.Equals(ServerAPIManager.ErrorCode.NotAuthorized))
                {
                    m_logger.Debug("Server session was expired, so user will be reconnected.");
                    errorCode = UpdateProfileError.ErrorCode.NotAuthorized;
                    if (SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized))       sessionType = UpdateProfileError.SessionType.Facebook;
                    else if (SocialAuthState.Equals(SocialAuthorizationState.Guest))    sessionType = UpdateProfileError.SessionType.Guest;
                    else Debug.Assert(false, "Unexpected session type at update profile error processing.");
                    AuthState = AuthorizationState.NotAuthorized;
                    SocialAuthState = SocialAuthorizationState.NotAuthorized;
                }
                ((Action<UpdateProfileError>)context[_contextKeyUpdateProfileErrorHandler]).Invoke(new UpdateProfileError(errorCode, errorCode.ToString(), sessionType));
            }
            else if (context.ContainsKey(_contextKeyGuestProfileUpgradeErrorHandler) && context[_contextKeyGuestProfileUpgradeErrorHandler] is Action<GuestProfileUpgradeError>)
            {
                // UpgradeProfile cleared both states before the Facebook attempt. Any upgrade
                // failure sets them back to Guest and Authorized and clears the upgrading flag
                // below.
                SocialAuthState = SocialAuthorizationState.Guest;
                AuthState = AuthorizationState.Authorized;
                GuestProfileUpgradeError.ErrorCode errorCode;
                if(IsFBDialogCancelled(errorDescription))
                {
                    errorCode = GuestProfileUpgradeError.ErrorCode.FBAuthCancelled;
                }
                else if(context.ContainsKey(_contextKeyReloginFBProfileUpgrade) && context[_contextKeyReloginFBProfileUpgrade] is bool &&
                        (ExecutedCommand.Equals(Command.GuestLogin)     ||
                         ExecutedCommand.Equals(Command.ServerLogin)    ||
                         ExecutedCommand.Equals(Command.PrepareProfile) ||
                         ExecutedCommand.Equals(Command.UpdateProfile)))
                {
                    // On the re-login pass of an abandoned upgrade, failing to get back into the
                    // guest account gives GuestReAuthFailed. This check runs before the
                    // FBAuthFailed one, because ServerLogin appears in both lists.
                    errorCode = GuestProfileUpgradeError.ErrorCode.GuestReAuthFailed;
                }   
                else if(ExecutedCommand.Equals(Command.FBLogin) ||
                        ExecutedCommand.Equals(Command.ServerLogin))
                {
                    // The Facebook dialog, Graph request or Facebook server login failed on the
                    // first pass of the upgrade.
                    errorCode = GuestProfileUpgradeError.ErrorCode.FBAuthFailed;
                }
                else
                {
                    errorCode = GuestProfileUpgradeError.ErrorCode.UnknownError; 
                }
                ((Action<GuestProfileUpgradeError>)context[_contextKeyGuestProfileUpgradeErrorHandler]).Invoke(new GuestProfileUpgradeError(errorCode, errorDescription));
                m_isProfileUpgrading = false;
            }
            else if (context.ContainsKey(_contextKeyGetProfilesErrorHandler) && context[_contextKeyGetProfilesErrorHandler] is Action<GetProfilesError>)
            {
                ((Action<GetProfilesError>)context[_contextKeyGetProfilesErrorHandler]).Invoke(new GetProfilesError(GetProfilesError.ErrorCode.UnknownError));
            }
            else if (context.ContainsKey(_contextKeyGetRandomProfilesErrorHandler) && context[_contextKeyGetRandomProfilesErrorHandler] is Action<GetProfilesError>)
            {
                ((Action<GetProfilesError>)context[_contextKeyGetRandomProfilesErrorHandler]).Invoke(new GetProfilesError(GetProfilesError.ErrorCode.UnknownError));
            }
            else Debug.Assert(false, "Unexpected handler. Context keys: " + HashtableHelper.KeysWithTypeString(context) + ". Commands: " + ExecutedCommand);
        }
        else Debug.Assert(false, "Unexpected command. Context keys: " + HashtableHelper.KeysWithTypeString(context) + ". Commands: " + ExecutedCommand);

        // Runs after the parked lost-connection branch too. There it only sets ExecutedCommand to
        // Idle and leaves the queue untouched.
        RunCommand(Command.Idle, null);
    }

    #endregion

    #region Commands execution

    /// <summary>
    /// Starts a command or queues it. A non-Idle command is queued when another command is running
    /// or a request is parked. Otherwise it becomes ExecutedCommand; when it is Idle, the oldest
    /// queued command takes its place together with that entry's stored context. The switch then
    /// calls the step method, which ends in CompleteEventHandler or FailedEventHandler, either
    /// directly or from an SDK or server callback.
    /// </summary>
    private void RunCommand(Command command, Hashtable context)
    {
        if(!command.Equals(Command.Idle))
        {
            if(!ExecutedCommand.Equals(Command.Idle) || !DelayedCommand.Equals(Command.Idle))
            {
                m_logger.Debug("Command added to FutureCommands: " + command);
                lock(FutureCommands)
                {
                    FutureCommands.Enqueue(new Pair<Command, Hashtable>(command, context));
                }
                return;
            }            
        }
        ExecutedCommand = command;

        lock(FutureCommands)
        {
            // Dequeueing happens only on Idle, so a command started directly runs ahead of
            // anything already queued.
            if(ExecutedCommand.Equals(Command.Idle) && DelayedCommand.Equals(Command.Idle) && FutureCommands.Count > 0)
            {
                Pair<Command, Hashtable> cmdAndContext = (Pair<Command, Hashtable>) FutureCommands.Dequeue();
                ExecutedCommand = cmdAndContext.First;
                // The context passed with Idle is null, so the queued entry's own context must
                // replace it.
                context = cmdAndContext.Second; 
                m_logger.Debug("Command dequeued from FutureCommands: " + ExecutedCommand);
            }
        }

        switch (ExecutedCommand)
        {
            case Command.GetServerTime:
                GetServerTime(context);
                break;

            // ExecutedCommand is already AutoLogin, so this call only queues AutoLoginGuest.
            // Completing AutoLogin hits the default case and then runs Idle, which dequeues and
            // starts AutoLoginGuest.
            case Command.AutoLogin:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.NotAuthorized));
                RunCommand(Command.AutoLoginGuest, context);
                CompleteEventHandler(context);
                break;

            case Command.AutoLoginGuest:                
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.NotAuthorized));
                AutoLoginGuest(context);
                break;

            case Command.AutoLoginFB:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.NotAuthorized));
                AutoLoginFB(context);
                break;

            case Command.GuestLogin:
                GuestLogin(context);
                break;

            case Command.FBLogin:
                FBLogin(context);
                break;

            case Command.ServerLogin:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                Debug.Assert(AuthState.Equals(AuthorizationState.NotAuthorized));
                ServerLogin(context);
                break;

            case Command.ServerLogout:
                Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
                ServerLogout(context);
                break;

            case Command.PrepareProfile:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                Debug.Assert(AuthState.Equals(AuthorizationState.NotAuthorized));
                PrepareProfile(context);
                break;

            // Same pattern as AutoLogin: AutoLogout queues Logout, which in turn queues the guest
            // or Facebook logout.
            case Command.AutoLogout:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                RunCommand(Command.Logout, context);
                CompleteEventHandler(context);
                break;

            case Command.Logout:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                // The social logout step is chosen by the current identity; the composite
                // completion below then lets Idle dequeue it.
                if (SocialAuthState.Equals(SocialAuthorizationState.Guest)) 
                {
                    RunCommand(Command.LogoutGuest, context);
                }
                else
                {
                    RunCommand(Command.LogoutFB, context);
                }
                CompleteEventHandler(context);
                break;

            case Command.LogoutGuest:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest));
                LogoutGuest(context);
                break;

            case Command.LogoutFB:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                LogoutFB(context);
                break;

            case Command.UpdateProfile:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
                UpdateProfile(context);
                break;

            case Command.UpgradeProfile:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest));
                Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
                UpgradeProfile(context);
                break;

            case Command.GetUserProfiles:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
                GetUserProfiles(context);
                break;

            case Command.GetRandomUserProfileIDs:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
                GetRandomUserProfileIDs(context);
                break;

            case Command.ValidatePurchase:
                Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
                Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
                ValidatePurchase(context);
                break;

            default: break;
        }
    }
    #endregion

    #region Social network access

    #region Guest

    /// <summary>
    /// Guest identity needs no remote call. Persisting the flag lets later AutoLogin calls take the
    /// guest path, and completion goes straight to ServerLogin with the device ID.
    /// </summary>
    private void GuestLogin(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("GuestLogin");
        SetGuestFlag(true);
        CompleteEventHandler(context);
    }

    /// <summary>
    /// Fails with no error description, which FailedEventHandler treats as "UnknownError" and turns
    /// into the AutoLoginFB fallback.
    /// </summary>
    private void AutoLoginGuest(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        if(IsGuestFlagSet())
        {
            CompleteEventHandler(context);
        }
        else
        {
            FailedEventHandler(context);
        }
    }

    /// <summary>
    /// Clears the persisted flag so AutoLogin no longer chooses guest. It completes whether or not
    /// the flag was set.
    /// </summary>
    public void LogoutGuest(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("GuestLogout has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest));
        if(!IsGuestFlagSet())
        {
            m_logger.Error("Trying to logout not authorized Guest user");
        }
        else
        {
            SetGuestFlag(false);
        }
        CompleteEventHandler(context);
    }

    #endregion

    #region FB

    /// <summary>
    /// Reads app_id from the "_Configs/facebook" config and initialises the Android Facebook
    /// binding. The logs report only whether a token exists, not its value.
    /// </summary>
    private void InitFB()
    {
        ConfigReader cfg = new ConfigReader("_Configs/facebook");

        FBAndroidBinding.Shared().init(cfg.GetValue("app_id"));
        m_logger.Debug("FB token after InitFB: " + (string.IsNullOrEmpty(FBAndroidBinding.Shared().getAccessToken()) ? "empty" : "set"));
        m_logger.Debug("FB isSessionValid after InitFB: " + FBAndroidBinding.Shared().isSessionValid().ToString());
    }

    /// <summary>
    /// Reuses a still-valid Facebook session by fetching the Graph profile. With no valid session
    /// it fails with no description, which ends AutoLogin with InvalidSavedSession.
    /// </summary>
    private void AutoLoginFB(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        // If local FB session is still active - we don't need to make server login.
        if (FBAndroidBinding.Shared().isSessionValid())
        {
            ObtainFBProfile(context);
        }
        else
        {
            FailedEventHandler(context);
        }
    }

    /// <summary>
    /// Completes a Facebook login. It first detaches both one-shot handlers, so a later login does
    /// not fire this context again, then fetches the Graph profile, whose callback continues the
    /// chain.
    /// </summary>
    private void FBLoginSuccess(Hashtable context, Action successcAction, Action<string> failedAction)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("FBLoginSuccess");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.NotAuthorized));
        m_logger.Debug("FB token after FBLogin: " + (string.IsNullOrEmpty(FBAndroidBinding.Shared().getAccessToken()) ? "empty" : "set"));
        // Remove the handler from event.
        FacebookManager.CurrentSceneManager().loginSucceededEvent -= successcAction;
        FacebookManager.CurrentSceneManager().loginFailedEvent -= failedAction;
        ObtainFBProfile(context);
    }

    /// <summary>
    /// If the SDK gave no error text, the context keeps no description. FailedEventHandler then
    /// sees "UnknownError" and can detect neither a cancel nor a lost connection.
    /// </summary>
    private void FBLoginFailed(string error, Hashtable context, Action successcAction, Action<string> failedAction)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Warn("FBLoginFailed");
        // Remove the handler from event.
        FacebookManager.CurrentSceneManager().loginSucceededEvent -= successcAction;
        FacebookManager.CurrentSceneManager().loginFailedEvent -= failedAction;

        if (error != null && (!error.Equals(string.Empty)))
        {          
            m_logger.Warn("FBLoginFailed, error: " + error);
            ErrorMsg = error;
            context[_contextKeyErrorDescription] = error;
        }
        FailedEventHandler(context);
    }

    private void FBLogin(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("FBLogin");
        m_logger.Debug("FB authorization will be started");
        // If FB session is invalid.
        if (!FBAndroidBinding.Shared().isSessionValid())
        {
            m_logger.Debug("FB session is invalid before FBLogin");

            // Both handler variables are declared null first so each lambda can capture both. By
            // the time either fires they hold the final delegates, letting FBLoginSuccess or
            // FBLoginFailed unsubscribe both.
            Action FBLoginSuccessActionPointer = null;
            Action<string> FBLoginFailedActionPointer = null;

            // Handle /ok event.
            FBLoginSuccessActionPointer = () => FBLoginSuccess(context,
                                                               FBLoginSuccessActionPointer, FBLoginFailedActionPointer);
            FacebookManager.CurrentSceneManager().loginSucceededEvent += FBLoginSuccessActionPointer;

            // Handler /failed event.
            FBLoginFailedActionPointer = (error) => FBLoginFailed(error, context,
                                                                  FBLoginSuccessActionPointer, FBLoginFailedActionPointer);
            FacebookManager.CurrentSceneManager().loginFailedEvent += FBLoginFailedActionPointer;

            // The result arrives later through loginSucceededEvent or loginFailedEvent.
            FBAndroidBinding.Shared().login();
        }
        // If FB session is already active - just continue with Obtaining FB profile.
        else
        {
            m_logger.Debug("User has already authorized in FB");
            // No-op delegates are passed because nothing was subscribed. Removing a delegate that
            // was never added leaves an event unchanged.
            FBLoginSuccess(context, 
                           () => { return; },
                           (error) => { return; });
        }
    }

    /// <summary>
    /// Requests the Facebook "me" node. On error, the text is stored for FailedEventHandler to
    /// classify as a lost connection, a cancel or a plain failure. On success, a string first_name
    /// in a Hashtable result is added as userName; PrepareProfile uses it as the profile name and
    /// needs it for a guest upgrade.
    /// </summary>
    private void ObtainFBProfile(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("ObtainFBProfile");
        Facebook.instance.graphRequest("me",(string error, object result) => {
            m_logger.Debug("graphRequest - me, error: " + (error == null ? "null" : error));
            m_logger.Debug("graphRequest - me, result.ToString(): " + (result == null ? "null" : result.ToString()));
            m_logger.Debug("graphRequest - me, result.GetType().ToString(: " + (result == null ? "null" : result.GetType().ToString()));
            if(result != null && result is string)
            {
                m_logger.Debug("graphRequest - me, result as String: " + (string)result);
            }
            if(result != null && result is Hashtable)
            {
                m_logger.Debug("graphRequest - me, result as Hashtable: " + HashtableHelper.HashTableToString((Hashtable)result));
            }
            if (error != null && (!error.Equals(string.Empty)))
            {
                ErrorMsg = error;
                m_logger.Warn("graphRequest - me, failed: " + error);
                context[_contextKeyErrorDescription] = error;
                FailedEventHandler(context);
            }
            else
            {
                Hashtable resultHashtable = result as Hashtable;
                if(resultHashtable.ContainsKey("first_name") && resultHashtable["first_name"] is string)
                {
                    context.Add(_contextKeyUserName, (string)resultHashtable["first_name"]);
                }
                CompleteEventHandler(context);
            }
        });
    }

    /// <summary>
    /// Detaches the one-shot logout handler before continuing, so a later loggedOutEvent does not
    /// complete this context again.
    /// </summary>
    private void LogoutFBSuccess(Hashtable context, Action callingAction)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        // Remove the handler from event.
        if (callingAction != null) FacebookManager.CurrentSceneManager().loggedOutEvent -= callingAction;
        CompleteEventHandler(context);
    }

    /// <summary>
    /// Completion waits for the SDK's loggedOutEvent. The handler refers to itself through its
    /// variable so it can unsubscribe.
    /// </summary>
    private void LogoutFB(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("FBLogout has been selected");
        m_logger.Debug("FB is session valid: " + FBAndroidBinding.Shared().isSessionValid());
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        // Handle /ok event.
        Action LogoutFBSuccessActionPointer = null;
        LogoutFBSuccessActionPointer = () => LogoutFBSuccess(context, LogoutFBSuccessActionPointer);
        FacebookManager.CurrentSceneManager().loggedOutEvent += LogoutFBSuccessActionPointer;
        FBAndroidBinding.Shared().logout();
    }

    /// <summary>
    /// Case-insensitive substring match on network failure texts. Example: "Could not resolve host:
    /// graph.facebook.com; host not found" lowercases to a match, so an FBLogin failing with it is
    /// parked for retry.
    /// </summary>
    private bool IsFBLostConnectionError(string errorDescription)
    {
        string lowerCaseError = errorDescription.ToLower();
        return   lowerCaseError.Contains("could not resolve host: graph.facebook.com; host not found") ||
                 lowerCaseError.Contains("server with the specified hostname could not be found") ||
                 lowerCaseError.Contains("java.io.filenotfoundexception:") ||
                 lowerCaseError.Contains("failed downloading");
    }

    /// <summary>
    /// Any description containing "cancelled" after lowercasing counts as a dismissed Facebook
    /// dialog.
    /// </summary>
    private bool IsFBDialogCancelled(string errorDescription)
    {
        return errorDescription.ToLower().Contains("cancelled");
    }

    #endregion

    #region Server API

    /// <summary>
    /// Parses the server's time string as an exact ISO pattern with invariant culture, stores the
    /// DateTime under serverTime and completes. On failure, the API code is stored so
    /// FailedEventHandler can test for LostConnection.
    /// </summary>
    private void GetServerTime(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("GetServerTime");
        GameObjectGameSingleton<ServerAPIManager>.GetInstance().GetServerTime(
            (time) =>
            {
                m_logger.Debug("GetServerTime has succeded.");
                // "2014-09-27T10:14:04.748Z"
                DateTime serverTime = DateTime.ParseExact(time, UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
                context.Add(_contextKeyServerTime, serverTime);
                CompleteEventHandler(context);
            },
            (errorCode) =>
            {
                m_logger.Debug("GetServerTime has failed.");
                context[_contextKeyAPIErrorCode] = errorCode;
                FailedEventHandler(context);
            }
        );
    }

    #endregion

    #region Identity Server API

    /// <summary>
    /// Drops the guest session locally; no server call is made. The Facebook login and ServerLogin
    /// that follow assert NotAuthorized states, so both must be cleared first.
    /// </summary>
    private void UpgradeProfile(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("UpgradeProfile");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest));
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));

        // Invalidate the old login session - for guest
        SocialAuthState = SocialAuthorizationState.NotAuthorized;
        AuthState       = AuthorizationState.NotAuthorized;
        CompleteEventHandler(context);
    }

    /// <summary>
    /// Sends the profile as JSON. When an event to close was supplied, its ID goes with the same
    /// request; otherwise null is sent.
    /// </summary>
    private void UpdateProfile(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("UpdateProfile");
        Debug.Assert(context.ContainsKey(_contextKeyProfile) && context[_contextKeyProfile] is UPUser);
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));

        string eventID = null;
        if(context.ContainsKey(_contextKeyEventToClose) && context[_contextKeyEventToClose] is UPEvent)
        {
            m_logger.Debug("Closing event with updating profile: " + ((UPEvent)context[_contextKeyEventToClose]).ToString());
            eventID = ((UPEvent) context[_contextKeyEventToClose]).ID;
        }

        GameObjectGameSingleton<ServerAPIManager>.GetInstance().UpdateProfile(((UPUser)context[_contextKeyProfile]).SerializeProfile2JSON(), eventID,
            () =>
            {
                m_logger.Debug("Updating Profile has succeded.");
                CompleteEventHandler(context);
            },
            (errorCode) =>
            {
                m_logger.Debug("Updating Profile has failed: " + errorCode);
                context[_contextKeyAPIErrorCode] = errorCode;
                FailedEventHandler(context); 
            }
        );
    }

    /// <summary>
    /// The reply string is stored as is and deserialized in CompleteEventHandler.
    /// </summary>
    private void GetUserProfiles(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("GetUserProfiles");
        Debug.Assert(context.ContainsKey(_contextKeyUserIDs) && context[_contextKeyUserIDs] is string[]);
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));

        GameObjectGameSingleton<ServerAPIManager>.GetInstance().GetUserProfiles((string[])context[_contextKeyUserIDs],
            (result) =>
            {
                m_logger.Debug("GetUserProfiles has succeded.");
                context.Add(_contextKeyProfilesArrayJSON, result);
                CompleteEventHandler(context);
            },
            (errorCode) =>
            {
                m_logger.Debug("GetUserProfiles has failed.");
                context[_contextKeyAPIErrorCode] = errorCode;
                FailedEventHandler(context);
            }
        );
    }

    /// <summary>
    /// Asks the server for random profiles in a level range, sending the requester's profile JSON.
    /// The reply is parsed as events, and the first one is read as a tournament event whose
    /// UserProfileIDs become the userIDs for the second step.
    /// </summary>
    private void GetRandomUserProfileIDs(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("GetRandomUserProfileIDs");
        Debug.Assert(context.ContainsKey(_contextKeyRandomProfilesMaxCount) && context[_contextKeyRandomProfilesMaxCount] is int);
        Debug.Assert(context.ContainsKey(_contextKeyRandomProfilesFromLevel) && context[_contextKeyRandomProfilesFromLevel] is int);
        Debug.Assert(context.ContainsKey(_contextKeyRandomProfilesToLevel) && context[_contextKeyRandomProfilesToLevel] is int);
        Debug.Assert(context.ContainsKey(_contextKeyProfileJSON) && context[_contextKeyProfileJSON] is string);
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));

        GameObjectGameSingleton<ServerAPIManager>.GetInstance().GetRandomProfiles((int)context[_contextKeyRandomProfilesMaxCount], 
            (int)context[_contextKeyRandomProfilesFromLevel],
            (int)context[_contextKeyRandomProfilesToLevel],
            (string)context[_contextKeyProfileJSON],
            (result) =>
            {
                m_logger.Debug("GetRandomUserProfileIDs has succeded.");
                UPEvent[] events = UPEvent.DeserializeFromJSON(result);
                context.Add(_contextKeyUserIDs, ((UPTournamentEvent)events[0]).UserProfileIDs);
                CompleteEventHandler(context);
            },
            (errorCode) =>
            {
                m_logger.Debug("GetRandomUserProfileIDs has failed.");
                context[_contextKeyAPIErrorCode] = errorCode;
                FailedEventHandler(context);
            }
        );
    }

    /// <summary>
    /// Sends the service name and purchase token to ValidateApplePurchase. The reply is parsed as
    /// events and only checked, in a debug assert, to hold exactly one.
    /// </summary>
    private void ValidatePurchase(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("ValidatePurchase");
        Debug.Assert(context.ContainsKey(_contextKeyServiceName) && context[_contextKeyServiceName] is string);
        Debug.Assert(context.ContainsKey(_contextKeyPurchaseToken) && context[_contextKeyPurchaseToken] is string);
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));

        GameObjectGameSingleton<ServerAPIManager>.GetInstance().ValidateApplePurchase((string) context[_contextKeyServiceName], (string) context[_contextKeyPurchaseToken], 
            (result) =>
            {
                m_logger.Debug("ValidatePurchase has succeded.");
                UPEvent[] events = UPEvent.DeserializeFromJSON(result);
                Debug.Assert(events != null && events.Length == 1, "Unexpected ValidateApplePurchase result");
                CompleteEventHandler(context);
            },
            (errorCode) =>
            {
                m_logger.Debug("ValidatePurchase has failed.");
                context[_contextKeyAPIErrorCode] = errorCode;
                FailedEventHandler(context);
            }
        );
    }
    #endregion

    #region Common Server - Client communication

    /// <summary>
    /// Turns the server's login reply into a UPUser. A parse failure at any stage sets a fixed
    /// description and goes to FailedEventHandler, which reports ProfilePreparationError. The
    /// profile is blank when resetProfile is true or the account's "profile" object is missing or
    /// empty; otherwise the stored one is deserialized. The profile and any events are written back
    /// into the context for CompleteEventHandler.
    /// </summary>
    private void PrepareProfile(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("PrepareProfile");
        Debug.Assert(context.ContainsKey(_contextKeyProfileJSON) && context[_contextKeyProfileJSON] is string);
        Debug.Assert(AuthState.Equals(AuthorizationState.NotAuthorized));

        m_logger.Debug("Parsing profile json string.");
        JObject profileJSON = null, accountJSON = null;
        try
        {
            profileJSON = JObject.Parse((string)context[_contextKeyProfileJSON]);
            // The account object carries userId, the optional "profile" object and the optional
            // "events" array.
            accountJSON = (JObject)JsonClassHelper.ReadObject(JsonClassHelper.GetJToken<JObject>(profileJSON, "account"));
        }
        catch (Exception e)
        {
            m_logger.Debug("Can not parse json from the server: " + e.Message);
            context[_contextKeyErrorDescription] = "Can not parse json from the server";
            FailedEventHandler(context);
            return;
        }
        
        m_logger.Debug("Creating profile from parsed json.");
        string userID = string.Empty;
        try
        {
            userID = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(accountJSON, "userId"));
        }
        catch (Exception e)
        {
            m_logger.Debug("Can not parse userId from the json: " + e.Message);
            context[_contextKeyErrorDescription] = "Can not parse userId from the json";
            FailedEventHandler(context);
            return;
        }

        UPUser userProfile = null;
        // Reset profile if necessary.
        if (context.ContainsKey(_contextKeyResetProfile) && context[_contextKeyResetProfile] is bool && (bool)context[_contextKeyResetProfile])
        {
            // resetProfile takes precedence over any stored profile; only the user ID is kept.
            m_logger.Warn("Profile has been reseted.");
            userProfile = new UPUser(userID);
        }
        // If user does not exists.
        else if (JsonClassHelper.GetJToken<JObject>(accountJSON, _contextKeyProfile) == null || JsonClassHelper.GetJToken<JObject>(accountJSON, _contextKeyProfile).Count == 0)
        {
            m_logger.Warn("The new Profile will be created.");
            userProfile = new UPUser(userID);
        }
        else
        {
            try
            {
                userProfile = UPUser.DeserializeFromObject(accountJSON);
            }
            catch (Exception e)
            {
                m_logger.Debug("Can not parse user profile from the json: " + e.Message);
                context[_contextKeyErrorDescription] = "Can not parse user profile from the json";
                FailedEventHandler(context);
                return;
            }
        }

        m_logger.Debug("Checking profile for guest upgrading.");
        // If guest user has to be upgraded to FB.
        if(context != null && context.ContainsKey(_contextKeyGuestProfileUpgradeResultHandler) && context[_contextKeyGuestProfileUpgradeResultHandler] is Action<GuestProfileUpgradeResult> &&
                              context.ContainsKey(_contextKeyGuestProfileUpgradeErrorHandler)  && context[_contextKeyGuestProfileUpgradeErrorHandler]  is Action<GuestProfileUpgradeError> &&
                              context.ContainsKey(_contextKeyGuestProfile)                     && context[_contextKeyGuestProfile]                     is UPUser && 
                              context.ContainsKey(_contextKeyUserName)                         && context[_contextKeyUserName]                         is string)
        {
            // The guest's profile data is copied onto the account's profile, and the Facebook
            // first name replaces the name. A non-empty stored profile on this account sets
            // IsFBProfileAlreadyExist, which CompleteEventHandler uses to abandon an unforced
            // upgrade. Without a first name in the context this branch is skipped.
            m_logger.Debug("PrepareProfile, Guest Profile will be upgraded.");
            // Guest profile should be upgraded to FB profile.
            userProfile.UpdateProfile(((UPUser)context[_contextKeyGuestProfile]).Profile);
            userProfile.Profile.Name = (string)context[_contextKeyUserName];
            if (JsonClassHelper.GetJToken<JObject>(accountJSON, _contextKeyProfile) != null && JsonClassHelper.GetJToken<JObject>(accountJSON, _contextKeyProfile).Count > 0)
            {
                m_logger.Debug("PrepareProfile, FB profile is already exist.");
                context[_contextKeyIsFBProfileAlreadyExist] = true;
            }
        }
        else if (userProfile.Profile.Name == null || userProfile.Profile.Name.Equals(string.Empty))
        {
            // Set User Name, if it isn't defined. UserName can be set by server - just in case.
            if (context.ContainsKey(_contextKeyUserName) && context[_contextKeyUserName] is string)
            {
                // Name fallback order: a name already in the stored profile, then the Facebook
                // first name, then the localized guest name.
                userProfile.Profile.Name = (string)context[_contextKeyUserName];
            }
            else userProfile.Profile.Name = Localization.Translate("IDS_GUEST_PROFILE_NAME");
        }

        Debug.Assert(userProfile.Profile.Name != null && !userProfile.Profile.Name.Equals(string.Empty), "User name must not be empty!");

        UPEvent[] events = null;
        if (JsonClassHelper.GetJToken<JArray>(accountJSON, _contextKeyEvents) != null)
        {
            m_logger.Debug("Parsing events obtained at authorization on the server.");
            try
            {
                // Events are deserialized only when an "events" array is present; otherwise events
                // stays null and no events key is written.
                events = UPEvent.DeserializeFromObject(accountJSON);
            }
            catch (Exception e)
            {
                m_logger.Debug("Can not parse user events from the json: " + e.Message);
                context[_contextKeyErrorDescription] = "Can not parse user events from the json";
                FailedEventHandler(context);
                return;
            }
            m_logger.Debug("Parsed " + events.Length + " Events.");
        }
        else m_logger.Debug("NO events obtained at authorization on the server.");

        // Indexer writes replace any earlier entries, so CompleteEventHandler finds a UPUser under
        // "profile".
        context[_contextKeyProfile] = userProfile;
        if (events != null) context[_contextKeyEvents] = events;
        CompleteEventHandler(context);
    }
    #endregion

    #region Server login logic
    /// <summary>
    /// Server login callback. The raw account JSON is stored under profileJSON for PrepareProfile.
    /// </summary>
    private void LoginOnServerSuccess(object profileData, Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        Debug.Assert(profileData is string);
        m_logger.Debug("ServerLogin has successeded.");
        m_logger.Info("Obtained Profile string: " + (string)profileData);
        context[_contextKeyProfileJSON] = (string)profileData;
        CompleteEventHandler(context);
    }

    /// <summary>
    /// Keeps the code's name as ErrorMsg and stores the code itself for FailedEventHandler's
    /// lost-connection check.
    /// </summary>
    private void LoginOnServerFailed(ServerAPIManager.ErrorCode errorCode, Hashtable context)
    {
        m_logger.Debug("ServerLogin has failed.");
        m_logger.Debug("LoginOnServerFailed, error: " + errorCode);
        ErrorMsg = errorCode.ToString();
        context[_contextKeyAPIErrorCode] = errorCode;
        FailedEventHandler(context);
    }

    private void ServerLoginAsGuest(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("LoginOnServerAsGuest");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest));
        Debug.Assert(AuthState.Equals(AuthorizationState.NotAuthorized));
        // Guest accounts are identified to the server by the persisted device ID; the Facebook
        // variant also sends the SDK access token.
        GameObjectGameSingleton<ServerAPIManager>.GetInstance().LoginGuest(GetDeviceID(), context, LoginOnServerSuccess, LoginOnServerFailed);
    }

    private void ServerLoginAsFB(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        m_logger.Debug("LoginOnServerAsFB");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Debug.Assert(AuthState.Equals(AuthorizationState.NotAuthorized));
        GameObjectGameSingleton<ServerAPIManager>.GetInstance().LoginFB(GetDeviceID(), context, Facebook.instance.accessToken, LoginOnServerSuccess, LoginOnServerFailed);
    }

    /// <summary>
    /// Authentication by FB or Guest.
    /// </summary>
    private void ServerLogin(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Debug.Assert(AuthState.Equals(AuthorizationState.NotAuthorized));  
        // The identity chosen by the preceding social step decides which server login runs.
        if (SocialAuthState.Equals(SocialAuthorizationState.Guest))
            ServerLoginAsGuest(context);
        else 
            ServerLoginAsFB(context);
    }

    /// <summary>
    /// The server request gets empty callbacks and this method completes at once. The local logout
    /// neither waits for the server's answer nor depends on it.
    /// </summary>
    private void ServerLogout(Hashtable context)
    {
        Debug.Assert(context != null, "AuthorizationManager commands context must be set.");
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
        Debug.Assert(context != null && context.ContainsKey(_contextKeyLoginEventID) && context[_contextKeyLoginEventID] is string);
        m_logger.Debug("ServerLogout");
        if(m_loginEvent != null)
        {
            Action successHandler = () => {};
            Action failureHandler = () => {};
            GameObjectGameSingleton<ServerAPIManager>.GetInstance().Logout((string) context[_contextKeyLoginEventID], successHandler, failureHandler);
        }
        CompleteEventHandler(context);
    }

    #endregion

    #region Guest user flag logic
    /// <summary>
    /// A cleared flag is stored as 0 rather than deleted, so HasKey alone is not enough; only the
    /// value 1 counts.
    /// </summary>
    private bool IsGuestFlagSet()
    {
        return PlayerPrefs.HasKey(_guestFlagKey) && PlayerPrefs.GetInt(_guestFlagKey) == 1;
    }

    private void SetGuestFlag(bool val)
    {
        m_logger.Debug("SetGuestFlag: " + val);
        PlayerPrefs.SetInt(_guestFlagKey, val ? 1 : 0);
    }

    /// <summary>
    /// Created lazily. On a fresh install the first call stores Guid.NewGuid() in its 36-character
    /// text form, and every later call returns that same string until ForgetDeviceID deletes it.
    /// </summary>
    private string GetDeviceID()
    {
        if (!PlayerPrefs.HasKey(_deviceIDKey))
        {
            PlayerPrefs.SetString(_deviceIDKey, Guid.NewGuid().ToString());
        }
        return PlayerPrefs.GetString(_deviceIDKey);
    }

    private void ForgetDeviceID()
    {
        m_logger.Debug("ForgetDeviceID");
        if(PlayerPrefs.HasKey(_deviceIDKey))
        {
            m_logger.Debug("ForgetDeviceID deleting ID: " + PlayerPrefs.GetString(_deviceIDKey));
            // Guest user will got new ID on the next auth by Guest.
            PlayerPrefs.DeleteKey(_deviceIDKey);
        }
    }
    #endregion
    #endregion

    #region Public

    #region Request Server Time
    /// <summary>
    /// Each public method builds a fresh context and returns at once. The handlers run later,
    /// possibly after commands already queued ahead of it.
    /// </summary>
    public void GetServerTime(Action<GetServerTimeResult> resultHandler, Action<GetServerTimeError> errorHandler)
    {
        m_logger.Debug("GetServerTime has been selected");
        Hashtable context = new Hashtable();
        context.Add(_contextKeyGetServerTimeResultHandler, resultHandler);
        context.Add(_contextKeyGetServerTimeErrorHandler, errorHandler);
        RunCommand(Command.GetServerTime, context);
    }
    #endregion

    #region Login
    /// <summary>
    /// Tries the saved guest flag first, then a still-valid Facebook session. resetProfile reaches
    /// PrepareProfile through the context.
    /// </summary>
    public void AutoLogin(bool resetProfile, Action<AutoLoginResult> resultHandler, Action<AutoLoginError> errorHandler)
    {
        m_logger.Debug("OnAutoLogin has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.NotAuthorized));
        Hashtable context = new Hashtable();
        context.Add(_contextKeyResetProfile, resetProfile);
        context.Add(_contextKeyAutoLoginResultHandler, resultHandler);
        context.Add(_contextKeyAutoLoginErrorHandler, errorHandler);
        RunCommand(Command.AutoLogin, context);
    }

    public void LoginGuest(bool resetProfile, Action<GuestLoginResult> resultHandler, Action<GuestLoginError> errorHandler)
    {
        m_logger.Debug("OnGuest has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.NotAuthorized));
        Hashtable context = new Hashtable();
        context.Add(_contextKeyResetProfile, resetProfile);
        context.Add(_contextKeyGuestLoginResultHandler, resultHandler);
        context.Add(_contextKeyGuestLoginErrorHandler, errorHandler);
        RunCommand(Command.GuestLogin, context);
    }

    public void LoginFacebook(bool resetProfile, Action<FBLoginResult> resultHandler, Action<FBLoginError> errorHandler)
    {
        m_logger.Debug("OnFacebook has been selected");
        m_logger.Debug("FB is session valid: " + FBAndroidBinding.Shared().isSessionValid());
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.NotAuthorized));
        Hashtable context = new Hashtable();
        context.Add(_contextKeyResetProfile, resetProfile);
        context.Add(_contextKeyFBLoginResultHandler, resultHandler);
        context.Add(_contextKeyFBLoginErrorHandler, errorHandler);
        RunCommand(Command.FBLogin, context);
    }
    #endregion
    
    #region Logout
    public void Logout(Action resultHandler)
    {
        m_logger.Debug("OnLogout has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized) || SocialAuthState.Equals(SocialAuthorizationState.Guest));
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
        Hashtable context = new Hashtable();
        // The wrapper empties any commands still queued when logout finishes, before calling the
        // caller's handler.
        Action responseHandler = () =>
        {
            EraseFutureCommands();
            resultHandler();
        };
        context.Add(_contextKeyLogoutResultHandler, responseHandler);
        RunCommand(Command.Logout, context);
    }

    /// <summary>
    /// Drops the session locally with no Facebook or server call and empties the queue. The guest
    /// flag, device ID and m_loginEvent are left as they are.
    /// </summary>
    public void LogoutOffline()
    {
        m_logger.Debug("LogoutOffline has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized) || SocialAuthState.Equals(SocialAuthorizationState.Guest));
        Debug.Assert(AuthState.Equals(AuthorizationState.Authorized));
        EraseFutureCommands();
        SocialAuthState = SocialAuthorizationState.NotAuthorized;
        AuthState = AuthorizationState.NotAuthorized;
    }
    #endregion

    #region Update/Upgrade Profile

    public void UpdateProfile(UPUser profile, UPEvent eventToClose, Action< UpdateProfileResult> resultHandler, Action<UpdateProfileError> errorHandler)
    {
        m_logger.Debug("OnUpdateProfile has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized) || SocialAuthState.Equals(SocialAuthorizationState.Guest) || m_isProfileUpgrading);
        // During an upgrade, the update is answered with an empty success result and never sent.
        // With a null resultHandler it is dropped without any callback.
        if(m_isProfileUpgrading)
        {
            // Skip Guest profile updating in the case of profile is upgrading. 
            // Profile upgrading will check all profile fields and update it if it is necessary.
            if(resultHandler != null)
            {
                m_logger.Debug("OnUpdateProfile has been skipped because profile UPGRADE is now processing.");
                resultHandler(new UpdateProfileResult());
            }
        }
        else
        {
            Hashtable context = new Hashtable();
            context.Add(_contextKeyProfile, profile);
            if(eventToClose != null)
            {
                context.Add(_contextKeyEventToClose, eventToClose);
            }
            context.Add(_contextKeyUpdateProfileResultHandler, resultHandler);
            context.Add(_contextKeyUpdateProfileErrorHandler, errorHandler);
            RunCommand(Command.UpdateProfile, context);
        }
    }

    /// <summary>
    /// Sets m_isProfileUpgrading before queueing, so UpdateProfile calls made while the chain runs
    /// are skipped. forceGuestProfileUpgrade decides whether the upgrade goes on when the Facebook
    /// account already has a profile, or is abandoned with FBProfileAlreadyExist.
    /// </summary>
    public void UpgradeGuestProfileToFB(UPUser profile, bool forceGuestProfileUpgrade, Action<GuestProfileUpgradeResult> resultHandler, Action<GuestProfileUpgradeError> errorHandler)
    {
        m_logger.Debug("OnUpgradeProfile has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest));
        m_isProfileUpgrading = true;
        Hashtable context = new Hashtable();        
        context.Add(_contextKeyGuestProfile, profile);
        context.Add(_contextKeyForceFBProfileUpgrade, forceGuestProfileUpgrade);
        context.Add(_contextKeyGuestProfileUpgradeResultHandler, resultHandler);
        context.Add(_contextKeyGuestProfileUpgradeErrorHandler, errorHandler);
        RunCommand(Command.UpgradeProfile, context);
    }
    #endregion

    #region Get profiles
    public void GetUserProfiles(string[] userIDs, Action<GetProfilesResult> resultHandler, Action<GetProfilesError> errorHandler)
    {
        m_logger.Debug("GetUserProfiles has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Hashtable context = new Hashtable();
        context.Add(_contextKeyUserIDs, userIDs);
        context.Add(_contextKeyGetProfilesResultHandler, resultHandler);
        context.Add(_contextKeyGetProfilesErrorHandler, errorHandler);
        RunCommand(Command.GetUserProfiles, context);
    }

    /// <summary>
    /// Two server steps: random IDs first, then their profiles. Each level goes under its own key,
    /// so the order of these Add calls does not matter.
    /// </summary>
    public void GetRandomUserProfiles(int maxCount, int fromLevel, int toLevel, UPUser profile, Action<GetProfilesResult> resultHandler, Action<GetProfilesError> errorHandler)
    {
        m_logger.Debug("GetRandomUserProfiles has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Hashtable context = new Hashtable();
        context.Add(_contextKeyRandomProfilesMaxCount, maxCount);
        context.Add(_contextKeyRandomProfilesToLevel, toLevel);
        context.Add(_contextKeyRandomProfilesFromLevel, fromLevel);
        context.Add(_contextKeyProfileJSON, profile.Serialize2JSON());
        context.Add(_contextKeyGetRandomProfilesResultHandler, resultHandler);
        context.Add(_contextKeyGetRandomProfilesErrorHandler, errorHandler);
        RunCommand(Command.GetRandomUserProfileIDs, context);
    }
    #endregion

    #region Validate Purchases
    public void ValidatePurchase(string serviceName, string purchaseToken, Action<ValidatePurchaseResult> resultHandler, Action<ValidatePurchaseError> errorHandler)
    {
        m_logger.Debug("ValidateApplePurchase has been selected");
        Debug.Assert(SocialAuthState.Equals(SocialAuthorizationState.Guest) || SocialAuthState.Equals(SocialAuthorizationState.FBAuthorized));
        Hashtable context = new Hashtable();
        context.Add(_contextKeyServiceName, serviceName);
        context.Add(_contextKeyPurchaseToken, purchaseToken);
        context.Add(_contextKeyValidatePurchaseResultHandler, resultHandler);
        context.Add(_contextKeyValidatePurchaseErrorHandler, errorHandler);
        RunCommand(Command.ValidatePurchase, context);
    }
    #endregion

    #region Repeat requests
    
    /// <summary>
    /// The parked state is cleared before rerunning; otherwise RunCommand would queue the command
    /// instead of starting it. The stored context is reused, including keys the failed attempt
    /// wrote, such as API_error_code.
    /// </summary>
    public void RepeatNetworkRequest()
    {
        Debug.Assert(!DelayedCommand.Equals(Command.Idle) && DelayedContext != null, "Failed network request has been saved incorrectly.");
        m_logger.Debug("RepeatNetworkRequest");
        Command delayedCommand = DelayedCommand;
        Hashtable delayedContext = DelayedContext;
        DelayedCommand = Command.Idle;
        DelayedContext = null;
        RunCommand(delayedCommand, delayedContext);
    }
    
    /// <summary>
    /// Discards the parked request without notifying its caller. Queued commands stay queued until
    /// the next command completes and its Idle run dequeues them.
    /// </summary>
    public void CancelDelayedNetworkRequests()
    {
        Debug.Assert(!DelayedCommand.Equals(Command.Idle) && DelayedContext != null, "Failed network request has been saved incorrectly.");
        m_logger.Debug("CancelDelayedNetworkRequest");
        DelayedCommand = Command.Idle;
        DelayedContext = null;
    }

    /// <summary>
    /// Same as CancelDelayedNetworkRequests without the debug assert, so it can be called when no
    /// request is parked.
    /// </summary>
    public void CancelDelayedNetworkRequestsIfExists()
    {
        m_logger.Debug("CancelDelayedNetworkRequestsIfExists");
        DelayedCommand = Command.Idle;
        DelayedContext = null;
    }

    public void EraseFutureCommands()
    {
        // Takes the same lock as RunCommand's enqueue and dequeue.
        lock(FutureCommands)
        {
            if(FutureCommands.Count > 0)
            {
                FutureCommands.Clear();
            }
        }
    }

    #endregion

    #endregion

    #region ServerEventsManager handler
    /// <summary>
    /// Handles login events pushed by ServerEventsManager. If this device holds an authorised
    /// session and any event from a different device ID is newer than this device's event, the user
    /// is logged out; otherwise this device's event is refreshed. Example: this device's event has
    /// Time T1, and another UUID's event has Time T2 &gt; T1, so AutoLogout runs.
    /// </summary>
    void ServerLoginEventsHandler(UPLoginEvent[] loginEvents)
    {
        // Log received events.
        m_logger.Debug("ServerLoginEventsHandler: ");
        foreach(var loginEvent in loginEvents)
        {
            m_logger.Debug(loginEvent.ToString());
        }

        // If AuthState is Authorized and new login event has been received.
        if(AuthState.Equals(AuthorizationState.Authorized) && m_loginEvent != null && Array.FindAll(loginEvents, 
            x => !x.UUID.Equals(GetDeviceID()) && x.Time > m_loginEvent.Time).Length > 0)
        {
            m_logger.Debug("User was authenticated on the another device, so it'll be logged out now.");
            // Clearing the login event first makes the logout chain skip ServerLogout. LogoutFB's
            // completion then resets AuthState and calls m_autoLogoutCallback directly. Pending
            // commands are erased so nothing runs for the dropped session.
            m_loginEvent = null;
            EraseFutureCommands();
            Hashtable context = new Hashtable();
            context.Add(_contextKeyLogoutResultHandler, m_autoLogoutCallback);
            RunCommand(Command.AutoLogout, context);
        }
        else
        {
            // Find the login event, which does correspond to current device id.
            m_loginEvent = Array.Find(loginEvents, x => x.UUID.Equals(GetDeviceID()));
        }
    }
    #endregion


}
