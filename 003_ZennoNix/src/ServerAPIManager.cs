/*
 * Wraps the client's server API calls behind one singleton, reading the server URL and timeout
 * from config when the singleton initialises. Each request method builds a JSON body with
 * String.Format, logs it, and passes it to a service on the shared api instance from ServerApi.
 * Success and failure callbacks run as the server replies. Failure messages go through
 * GetErrorCode, which turns free-text error descriptions into an ErrorCode value before the
 * caller's failure action runs. The login methods also hand back an opaque Hashtable context to
 * both callbacks so callers can keep their own state across the request.
 */
using System;
using Object = System.Object;
using System.Collections;
using System.Linq;
using UnityEngine;
using IxleNor;
using System.Reflection;

public class ServerAPIManager : GameObjectGameSingleton<ServerAPIManager>
{
    protected override void InitSingletonInstance()
    {
        // Reads the server config resource and copies its values into static fields of
        // api.Constants, so they apply to every later request made through the shared api.
        ConfigReader configReader = new ConfigReader("_Configs/server");
        api.Constants.API_URL = configReader.GetValue("server_url");
        // int.Parse throws if the timeout entry is missing or not an integer, so a bad config
        // fails here during singleton setup.
        api.Constants.TIMEOUT = int.Parse(configReader.GetValue("timeout"));

    }

	/// <summary>
	/// Every request method reaches the server through this accessor, so they all share the single
	/// Api held by ApiWrapper.
	/// </summary>
	public static api.Api ServerApi()
	{
		return ApiWrapper.GetInstance().Api;
	}

	// ----------------------------------------------------------------------
	// REQUESTS REGION
	// Use this region to add methods for requests to server
	// ----------------------------------------------------------------------
	#region REQUESTS REGION

	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(ServerAPIManager));

	public void LoginGuest
	( string deviceID
	, Hashtable context
	, Action<Object, Hashtable> LoginSucceded
	, Action<ServerAPIManager.ErrorCode, Hashtable> LoginFailed
	)
	{
		// Doubled braces are String.Format escapes for literal braces, and doubled quotes are
		// verbatim-string quotes. The device ID fills both deviceId and the uuid auth parameter.
		string requestBody = String.Format (@"{{""authType"": ""gst"",""deviceId"": ""{0}"",""authParams"": {{""uuid"": ""{0}""}}}}", deviceID);
        LOG.Debug ("LoginGuest request: \n" + requestBody);

		ServerApi ().Auth.Login
		( requestBody
		, result => 
		{
			LOG.Debug ("LoginGuest Result: " + result);
            // The context passed in is returned untouched to whichever callback fires, letting the
            // caller link the reply to its request.
            LoginSucceded(result, context);
        }
		, message => 
		{
			LOG.Warn ("LoginGuest Failed, message: " + message);
            LoginFailed(GetErrorCode(message), context);
        }
        );
	}

	public void GetServerTime
	( Action<string> RequestSucceded
	, Action<ServerAPIManager.ErrorCode> RequestFailed
	)
	{
		LOG.Debug ("GetServerTime request");

		ServerApi ().Ping.GetTime 
		( result => 
		{
			LOG.Debug ("GetServerTime Result: " + result);
            // Keeps the text from two characters after the first colon, dropping the last two
            // characters. For a reply like {"t":"abc"} of length 11 with the colon at 4, it starts
            // at index 6 with length 11-4-4=3 and yields abc.
            RequestSucceded(result.Substring(result.IndexOf(":")+2, result.Length - 4 - result.IndexOf(":")));
        }
		, message => 
		{
			LOG.Warn ("GetServerTime Failed, message: " + message);
            RequestFailed(GetErrorCode (message));
        }
        );
	}

	public void GetRandomProfiles
	( int maxCount
    , int fromLevel, int toLevel
    , string profileJSON
	, Action<string> RequestSucceded
	, Action<ServerAPIManager.ErrorCode> RequestFailed
	)
    {
        LOG.Debug("GetRandomProfiles request");

		// profileJSON is inserted bare as the account object, so it must already be valid JSON,
		// while maxCount and the level bounds are sent as quoted strings.
		string requestBody = String.Format (@"{{""account"": {0},""action"": {{""type"": ""start_tournament"",""params"": {{""maxPlayers"": ""{1}"",""fromLevel"": ""{2}"",""toLevel"": ""{3}""}}}}}}",profileJSON, maxCount, fromLevel, toLevel);

        LOG.Debug ("GetRandomProfiles request: \n" + requestBody);

        ServerApi().Actions.Execute(requestBody, result =>
        {
            LOG.Debug("GetRandomProfiles Result: " + result);
            RequestSucceded(result);
        },
        message =>
        {
			LOG.Warn ("GetRandomProfiles Failed, message: " + message);
            RequestFailed(GetErrorCode (message));
        }
        );
    }

    public void GetUserProfiles
    ( string[] userIDs
    , Action<string> RequestSucceded
    , Action<ServerAPIManager.ErrorCode> RequestFailed
    )
    {
		// Aggregate with an empty seed puts a comma before every ID, so ["a","b"] logs as ",a,b".
		LOG.Debug ("GetUserProfiles request: " + userIDs.Aggregate (string.Empty, (result, id) => result + "," + id));

        ServerApi().Users.Find(userIDs, result =>
        {
            LOG.Debug("GetUserProfiles Result: " + result);
            RequestSucceded(result);
        },
        message =>
        {
			LOG.Warn ("GetUserProfiles Failed, message: " + message);
            RequestFailed(GetErrorCode (message));
        }
        );
    }

    public void LoginFB
    ( string deviceID
    , Hashtable context
    , string authToken
    , Action<Object, Hashtable> LoginSucceded
	, Action<ServerAPIManager.ErrorCode, Hashtable> LoginFailed
    )
    {
        // Same body shape as LoginGuest but with authType fbk and the token as the auth parameter.
        // Only the device ID is logged, not the token.
        string requestBody = String.Format (@"{{""authType"": ""fbk"",""deviceId"": ""{0}"",""authParams"": {{""authToken"": ""{1}""}}}}",deviceID, authToken);

        LOG.Debug ("LoginFB request, deviceId: " + deviceID);

        ServerApi().Auth.Login(requestBody, result =>
        {
			LOG.Debug ("LoginFB Success: " + result);

            LoginSucceded(result, context);
        },
        message =>
        {
			LOG.Warn ("LoginFB Failed, message: " + message);
            LoginFailed(GetErrorCode (message), context);
        }
        );
    }

    public void UpdateProfile
    ( string profileJSON
    , string eventToClose
    , Action UpdateProfileSucceded
	, Action<ServerAPIManager.ErrorCode> UpdateProfileFailed
    )
	{
        string requestBody;

        // A null or empty eventToClose sends only the profile. Otherwise the closeEvent field is
        // added so the update and the event closure go in one request.
        if(eventToClose == null || eventToClose.Length == 0)
        {
            requestBody = String.Format (@"{{""profile"": {0}}}",profileJSON);;
        }
        else
        {
            requestBody = String.Format (@"{{""profile"": {0},""closeEvent"": ""{1}""}}",profileJSON, eventToClose);
        }

		LOG.Debug ("UpdateProfile request: \n" + requestBody);

        ServerApi().Account.UpdateProfile(requestBody, result =>
        {
			LOG.Debug ("UpdateProfile Success: " + result);
            // The server result is only logged, and the success action gets no data.
            UpdateProfileSucceded();
        },
        message =>
        {
			LOG.Warn ("UpdateProfile Failed, msg: " + message);
            UpdateProfileFailed(GetErrorCode(message));
        }
        );
    }

    public void CloseEvent
    ( string eventID
    , Action CloseEventSucceded
	, Action<ServerAPIManager.ErrorCode> CloseEventFailed
    )
    {
        // The event ID is sent as a quoted string inside the body.
        string requestBody = String.Format (@"{{""eventId"": ""{0}""}}",eventID);

		LOG.Debug ("CloseEvent request: \n" + requestBody);

		ServerApi().Account.CloseEvent(requestBody, result =>
        {
			LOG.Debug ("CloseEvent Success: " + result);
            CloseEventSucceded();
        },
        message =>
        {
			LOG.Warn ("CloseEvent Failed, message: " + message);
            CloseEventFailed(GetErrorCode(message));
        }
        );
    }


    public void Logout
    ( string loginEventID
    , Action LogoutSucceded
    , Action LogoutFailed
    )
    {
        // The login event ID is nested in a loginEvent object.
        string requestBody = String.Format (@"{{""loginEvent"":{{""id"": ""{0}""}}}}",loginEventID);

        LOG.Debug ("Logout request: \n" + requestBody);

        ServerApi().Auth.Logout(requestBody, result=>
        {
			LOG.Debug ("Logout Success: " + result);
            LogoutSucceded();
        },
        message =>
        {
			LOG.Warn ("Logout Failed, message: " + message);
            // Unlike the other requests, logout failure reports no ErrorCode, so GetErrorCode is
            // not used here.
            LogoutFailed();
        }
        );
    }

    public void RequestEvents
    ( Action<string> RequestEventsSucceded
    , Action<ServerAPIManager.ErrorCode> RequestEventsFailed
    )
    {
		LOG.Debug ("RequestEvents request.");

        ServerApi().Account.GetEvents(result =>
        {
			LOG.Debug ("RequestEvents Success: " + result);
            // The raw result string is passed on unparsed, and the caller must read the events
            // from it.
            RequestEventsSucceded(result);
        },
        message =>
        {
			LOG.Warn ("RequestEvents Failed, message: " + message);
            RequestEventsFailed(GetErrorCode(message));
        }
        );
    }

    public void PostCustomEvent
    ( string userId
    , string evnt
    , Action PostEventSucceded
    , Action<ServerAPIManager.ErrorCode> PostEventFailed
    )
    {
		LOG.Debug ("PostCustomEvent request.");

        // evnt is inserted unquoted, so the caller must pass a ready-made JSON value. userId is
        // quoted.
        string requestBody = String.Format (@"{{""userId"": ""{0}"",""event"":{1}}}",userId, evnt);

        LOG.Debug ("PostCustomEvent request: \n" + requestBody);

        ServerApi().Users.SendEvent(requestBody, result=>
        {
			LOG.Debug ("PostCustomEvent Success: " + result);
            PostEventSucceded();
        },
        message =>
        {
			LOG.Warn ("PostCustomEvent Failed, message: " + message);
            PostEventFailed(GetErrorCode(message));
        }
        );
    }

    public void ValidateApplePurchase
    (string serviceName
        , string purchaseToken
        , Action<string> succededCallback
        , Action<ServerAPIManager.ErrorCode> failedCallback
        )
    {
		LOG.Debug ("ValidateApplePurchase request.");

        string requestBody = String.Format (@"{{""service"": ""{0}"",""purchaseToken"": ""{1}""}}", serviceName, purchaseToken);

        // This second log line names only the service, leaving the purchase token out of the log.
        LOG.Debug ("ValidateApplePurchase request, service: " + serviceName);

        // The token goes to the Store service, and its raw reply is handed to the success callback
        // unparsed.
        ServerApi().Store.Purchase(requestBody, result =>
        {
			LOG.Debug ("ValidateApplePurchase Success: " + result);
            succededCallback(result);
        },
        message =>
        {
			LOG.Warn ("ValidateApplePurchase Failed, message: " + message);
            failedCallback(GetErrorCode(message));
        }
        );
    }
	#endregion	


    // ----------------------------------------------------------------------
    // ERROR EXPLORATOR REGION
    // Work with Server Data Explorator errors
    // ----------------------------------------------------------------------
    #region ERROR EXPLORATOR REGION
	public enum ErrorCode
	{
		/// <summary>
		/// Only GetErrorCode produces these values, and it yields Unknown only for a null
		/// description.
		/// </summary>
		Unknown,
        NotAuthorized,
        LostConnection,
	}

	/// <summary>
	/// Lowercases the description and looks for any of a fixed set of network, timeout and
	/// host-resolution phrases, so matching ignores case. It also counts "internal server error" as
	/// a lost connection. A null description would throw here, which is why GetErrorCode checks for
	/// null first.
	/// </summary>
	private bool IsLostConnectionError(string errorDescription)
	{
		return
		(
			errorDescription.ToLower().Contains ("error: nameresolutionfailure") ||
			errorDescription.ToLower().Contains ("error: connectfailure") ||
			errorDescription.ToLower().Contains ("could not resolve host") ||
			errorDescription.ToLower().Contains ("couldn't connect to host") ||
			errorDescription.ToLower().Contains ("the request timed out") ||
			errorDescription.ToLower().Contains ("the operation timed out") ||
			errorDescription.ToLower().Contains ("the network connection was lost") ||
			errorDescription.ToLower().Contains ("internet connection appears to be offline") ||
			errorDescription.ToLower().Contains ("server with the specified hostname could not be found") ||
			errorDescription.ToLower().Contains ("host is unresolved") ||
			errorDescription.ToLower().Contains ("resolving host timed out") ||
			errorDescription.ToLower().Contains ("java.net.unknownhostexception") ||
			errorDescription.ToLower().Contains ("network unreachable") || 
			errorDescription.ToLower().Contains ("internal server error") ||
			errorDescription.ToLower().Contains ("the operation couldn't be completed") ||
			errorDescription.ToLower().Contains ("the operation could not be completed") ||
			errorDescription.ToLower().Contains ("failed downloading")
		);
	}

    /// <summary>
    /// Matches one exact phrase for an HTTP 401 with case-sensitive Contains, so a differently
    /// worded 401 message will not match.
    /// </summary>
    private bool IsNotAuthorizedError(string errorDescription)
	{
		return errorDescription.Contains ("The remote server returned an error: (401) Unauthorized.");
	}

	/// <summary>
	/// Checks run in a fixed order: null first, then lost connection, then not authorized. A
	/// description that matches both lists is therefore reported as LostConnection.
	/// </summary>
	private ServerAPIManager.ErrorCode GetErrorCode (string errorDescription)
	{
		if (null == errorDescription)
        {
            return ServerAPIManager.ErrorCode.Unknown;
        }

		if (IsLostConnectionError (errorDescription))
		{
			return ServerAPIManager.ErrorCode.LostConnection;
		}

        if (IsNotAuthorizedError(errorDescription))
        {
            return ServerAPIManager.ErrorCode.NotAuthorized;
        }

		// Descriptions matching neither list are logged at error level with their full text before
		// the method returns.
		LOG.Error ("Unknown server api error code: " + errorDescription);

		return ServerAPIManager.ErrorCode.LostConnection;
	}
	#endregion


}
