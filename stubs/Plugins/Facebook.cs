// Stand-in for the Prime31-style Facebook Android plug-in (FBAndroidBinding, FacebookManager,
// Facebook), written from the game's callers (ServicesInteractionManager, FBFeedDialog,
// FBRequestDialog, FriendsLogicHelper, AuthorizationLogicDirector, iGUICode_fbDialogs).
// No sign-in service is rebuilt: there is ONE local user, described by the setting file
// Resources/_Configs/facebook_standin (key=value lines: user_id, first_name, name,
// login=succeed|fail, optional login_error, friends). Results arrive as the plug-in's events on a later
// frame, fired from the Update of a FacebookManager object kept across scenes. The session is
// kept, as the device keeps it, in FacebookSession.txt beside the PlayerPrefs file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The native binding: session, login and dialogs.</summary>
public class FBAndroidBinding
{
    /// <summary>
    /// Test hook: while set, read instead of the setting file (the same key=value lines), so a test
    /// can sign in as another local user or make the sign-in fail. Null by default.
    /// </summary>
    public static string StandInSettingsText;

    static FBAndroidBinding s_shared;
    static int s_requestCount;

    string m_userId;

    public static FBAndroidBinding Shared()
    {
        if (s_shared == null)
        {
            s_shared = new FBAndroidBinding();
            s_shared.RestoreSession();
        }
        return s_shared;
    }

    /// <summary>Test hook: forgets the session in memory and the hooks' settings (the session file stays).</summary>
    public static void StandInReset()
    {
        s_shared = null;
        s_requestCount = 0;
        StandInSettingsText = null;
    }

    public void init(string appId)
    {
        RestoreSession();
    }

    /// <summary>Raises loginSucceededEvent, or loginFailedEvent with a message, on a later frame.</summary>
    public void login()
    {
        var settings = FacebookStandInSettings.Load();
        string error = settings.LoginError();
        if (error != null)
        {
            FacebookManager.CurrentSceneManager().Later(m => m.RaiseLoginFailed(error));
            return;
        }
        m_userId = settings.UserId;
        SaveSession();
        FacebookManager.CurrentSceneManager().Later(m => m.RaiseLoginSucceeded());
    }

    /// <summary>Ends the session; loggedOutEvent follows on a later frame.</summary>
    public void logout()
    {
        m_userId = null;
        SaveSession();
        FacebookManager.CurrentSceneManager().Later(m => m.RaiseLoggedOut());
    }

    public bool isSessionValid() { return m_userId != null; }

    /// <summary>"standin-token-USERID" while the session is valid, empty otherwise.</summary>
    public string getAccessToken() { return m_userId == null ? string.Empty : "standin-token-" + m_userId; }

    internal string SessionUserId { get { return m_userId; } }

    /// <summary>
    /// Shows a dialog ("feed", "apprequests", ...). It completes on a later frame: an app request
    /// raises requestCompletedEvent (request id, recipients) and then dialogCompletedEvent, any
    /// other dialog dialogCompletedEvent. Without a session it fails. The user picks every friend
    /// the app request offers: the setting's friends not in exclude_ids.
    /// </summary>
    public void showDialog(string dialogType, Dictionary<string, string> parameters)
    {
        var manager = FacebookManager.CurrentSceneManager();
        if (!isSessionValid())
        {
            manager.Later(m => m.RaiseDialogFailed("The user is not logged in to Facebook."));
            return;
        }
        if (dialogType == "apprequests")
        {
            string requestId = "standin-request-" + (++s_requestCount);
            string excluded;
            var exclude = parameters != null && parameters.TryGetValue("exclude_ids", out excluded) ? excluded.Split(',') : new string[0];
            string[] recipients = FacebookStandInSettings.Load().Friends.Except(exclude).ToArray();
            manager.Later(m =>
            {
                m.RaiseRequestCompleted(requestId, recipients);
                m.RaiseDialogCompleted();
            });
            return;
        }
        manager.Later(m => m.RaiseDialogCompleted());
    }

    void RestoreSession()
    {
        m_userId = null;
        string path = SessionPath;
        if (!File.Exists(path)) return;
        string saved = File.ReadAllText(path).Trim();
        var settings = FacebookStandInSettings.Load();
        if (saved.Length > 0 && settings.UserId != null && saved == settings.UserId) m_userId = saved;
    }

    void SaveSession()
    {
        string path = SessionPath;
        try
        {
            if (m_userId == null) { if (File.Exists(path)) File.Delete(path); }
            else File.WriteAllText(path, m_userId);
        }
        catch (IOException e) { Debug.LogWarning("Facebook stand-in: session not saved: " + e.Message); }
        catch (UnauthorizedAccessException e) { Debug.LogWarning("Facebook stand-in: session not saved: " + e.Message); }
    }

    /// <summary>FacebookSession.txt in the folder of the PlayerPrefs file (UNITY_PLAYERPREFS, else beside the program).</summary>
    static string SessionPath
    {
        get
        {
            string prefs = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
            string dir = prefs != null ? Path.GetDirectoryName(prefs) : AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(dir ?? string.Empty, "FacebookSession.txt");
        }
    }
}

/// <summary>
/// The plug-in's event hub. One object, named FacebookManager, kept across scene loads; queued
/// results are raised from its Update on a frame after the call.
/// </summary>
public class FacebookManager : MonoBehaviour
{
    static FacebookManager s_current;

    readonly List<KeyValuePair<int, Action<FacebookManager>>> m_pending = new List<KeyValuePair<int, Action<FacebookManager>>>();

    public event Action loginSucceededEvent;
    public event Action<string> loginFailedEvent;
    public event Action loggedOutEvent;
    public event Action dialogCompletedEvent;
    public event Action dialogDidNotCompleteEvent;
    public event Action<string> dialogFailedEvent;
#pragma warning disable 0067 // The stand-in's dialogs never end on a URL; the event is there for subscribers.
    public event Action<string> dialogCompletedWithUrlEvent;
#pragma warning restore 0067
    public event Action<string, string[]> requestCompletedEvent;

    public static FacebookManager CurrentSceneManager()
    {
        if (!s_current)
        {
            var go = new GameObject("FacebookManager");
            DontDestroyOnLoad(go);
            s_current = go.AddComponent<FacebookManager>();
        }
        return s_current;
    }

    /// <summary>Queues an action for the next frame's Update.</summary>
    internal void Later(Action<FacebookManager> action)
    {
        m_pending.Add(new KeyValuePair<int, Action<FacebookManager>>(Time.frameCount, action));
    }

    void Update()
    {
        var due = m_pending.Where(p => p.Key < Time.frameCount).ToList();
        if (due.Count == 0) return;
        m_pending.RemoveAll(p => p.Key < Time.frameCount);
        foreach (var p in due)
        {
            try { p.Value(this); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    internal void RaiseLoginSucceeded() { var h = loginSucceededEvent; if (h != null) h(); }
    internal void RaiseLoginFailed(string error) { var h = loginFailedEvent; if (h != null) h(error); }
    internal void RaiseLoggedOut() { var h = loggedOutEvent; if (h != null) h(); }
    internal void RaiseDialogCompleted() { var h = dialogCompletedEvent; if (h != null) h(); }
    internal void RaiseDialogDidNotComplete() { var h = dialogDidNotCompleteEvent; if (h != null) h(); }
    internal void RaiseDialogFailed(string error) { var h = dialogFailedEvent; if (h != null) h(error); }
    internal void RaiseRequestCompleted(string requestId, string[] recipients) { var h = requestCompletedEvent; if (h != null) h(requestId, recipients); }
}

/// <summary>The Graph API side: the access token and graph requests.</summary>
public class Facebook
{
    static readonly Facebook s_instance = new Facebook();

    /// <summary>Avatars are not fetched: every one is this local file (relative to the program).</summary>
    public const string PlaceholderAvatarUrl = "file://Avatars/placeholder.png";

    public static Facebook instance { get { return s_instance; } }

    public string accessToken { get { return FBAndroidBinding.Shared().getAccessToken(); } }

    /// <summary>
    /// Answers on a later frame. "me" (or the user's own id) gives the local user as a Hashtable
    /// with "id", "first_name" and "name"; without a session, or for any other path, an error.
    /// </summary>
    public void graphRequest(string path, Action<string, object> completionHandler)
    {
        FacebookManager.CurrentSceneManager().Later(m =>
        {
            string error;
            object result = Answer(path, out error);
            if (completionHandler != null) completionHandler(error, result);
        });
    }

    static object Answer(string path, out string error)
    {
        error = null;
        string userId = FBAndroidBinding.Shared().SessionUserId;
        if (userId == null)
        {
            error = "An active access token must be used to query information about the current user.";
            return null;
        }
        string node = (path ?? string.Empty).Trim().Trim('/');
        int query = node.IndexOf('?');
        if (query >= 0) node = node.Substring(0, query);
        if (node != "me" && node != userId)
        {
            error = "The Facebook stand-in has no answer for graph path \"" + path + "\".";
            return null;
        }
        var settings = FacebookStandInSettings.Load();
        var user = new Hashtable();
        user["id"] = userId;
        user["first_name"] = settings.FirstName ?? string.Empty;
        user["name"] = settings.Name ?? settings.FirstName ?? string.Empty;
        return user;
    }

    public static string GetUserAvatarUrl(string userId, int width, int height)
    {
        return PlaceholderAvatarUrl;
    }
}

/// <summary>Reads Resources/_Configs/facebook_standin: key=value lines, ';' or '#' comments.</summary>
internal class FacebookStandInSettings
{
    public string UserId, FirstName, Name, Login, LoginErrorText;
    public string[] Friends = new string[0];
    public bool Found;

    public static FacebookStandInSettings Load()
    {
        var s = new FacebookStandInSettings();
        string text = FBAndroidBinding.StandInSettingsText;
        if (text == null)
        {
            var asset = Resources.Load("_Configs/facebook_standin") as TextAsset;
            if (asset == null) return s;
            text = asset.text;
        }
        s.Found = true;
        foreach (var raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#")) continue;
            int eq = line.IndexOf('=');
            if (eq < 0) continue;
            string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
            switch (key)
            {
                case "user_id": s.UserId = value.Length > 0 ? value : null; break;
                case "first_name": s.FirstName = value; break;
                case "name": s.Name = value; break;
                case "login": s.Login = value; break;
                case "login_error": s.LoginErrorText = value; break;
                case "friends": s.Friends = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).ToArray(); break;
            }
        }
        return s;
    }

    /// <summary>Null when login succeeds, else the failure message.</summary>
    public string LoginError()
    {
        if (!Found) return "Facebook stand-in: the setting file _Configs/facebook_standin is missing.";
        if (UserId == null) return "Facebook stand-in: no user_id in _Configs/facebook_standin.";
        if (Login == "succeed") return null;
        if (!string.IsNullOrEmpty(LoginErrorText)) return LoginErrorText;
        return Login == "fail" ? "Login failed (Facebook stand-in setting login=fail)."
                               : "Facebook stand-in: login must be succeed or fail, not \"" + Login + "\".";
    }
}
