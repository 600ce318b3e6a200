/*
 * Exposes typed static settings backed by Unity PlayerPrefs. Each setting has a key, a default and
 * a nullable cache field that a shared Get/Set helper receives by ref. Getters read PlayerPrefs
 * once, on first access, and after that they return the cached value. Setters write and call Save
 * only when nothing is cached yet or the value differs. Vector3 values are split across three
 * float keys. Because the caches are static, a change made to PlayerPrefs directly is not seen
 * once a setting has been read.
 */
using UnityEngine;

/// <summary>
/// Game settings&prefs handler
/// </summary>
/// 
public class PrefsManager
{
    private const string IS_MUSIC_ON_KEY = "Prefs/IsMusicOn";
    public const bool IS_MUSIC_ON_DEFAULT = true;
    /// <summary>
    /// Null means the setting has not been read or written yet. Each setting below follows this
    /// pattern.
    /// </summary>
    private static bool? m_isMusicOn = null;
    public static bool IsMusicOn {
        get
        {
            return GetBool(ref m_isMusicOn, IS_MUSIC_ON_KEY, IS_MUSIC_ON_DEFAULT); 
        }
        set 
        {
            SetBool(ref m_isMusicOn, IS_MUSIC_ON_KEY, value);
        }
    }

    private const string IS_SOUND_ON_KEY = "Prefs/IsSoundOn";
    public const bool IS_SOUND_ON_DEFAULT = true;
    private static bool? m_isSoundOn = null;
    public static bool IsSoundOn {
        get
        {
            return GetBool(ref m_isSoundOn, IS_SOUND_ON_KEY, IS_SOUND_ON_DEFAULT);
        }
        set 
        {
            SetBool(ref m_isSoundOn, IS_SOUND_ON_KEY, value); 
        }
    }

    /// <summary>
    /// The stored key differs from the property name; renaming it would lose values already saved
    /// under this key.
    /// </summary>
    private const string IS_REEL_ON_KEY = "Prefs/IsAutoOn";
    public const bool IS_REEL_ON_DEFAULT = true;
    private static bool? m_isAutoReelOn = null;
    public static bool IsAutoReelOn {
        get {
            return GetBool(ref m_isAutoReelOn, IS_REEL_ON_KEY, IS_REEL_ON_DEFAULT);
        }
        set {
            SetBool(ref m_isAutoReelOn, IS_REEL_ON_KEY, value);
        }
    }

    private const string IS_FRIENDS_PANEL_ON_KEY = "Prefs/IsFriendsPanelOn";
    public const bool IS_FRIENDS_PANEL_ON_DEFAULT = false;
    private static bool? m_isFriendsPanelOn = null;
    public static bool IsFriendsPanelOn {
        get {
            return GetBool(ref m_isFriendsPanelOn, IS_FRIENDS_PANEL_ON_KEY, IS_FRIENDS_PANEL_ON_DEFAULT);
        }
        set {
            SetBool(ref m_isFriendsPanelOn, IS_FRIENDS_PANEL_ON_KEY, value);
        }
    }

    private const string IS_CLIENTS_PANEL_ON_KEY = "Prefs/IsClientsPanelOn";
    public const bool IS_CLIENTS_PANEL_ON_DEFAULT = true;
    private static bool? m_isClientsPanelOn = null;
    public static bool IsClientsPanelOn
    {
        get
        {
            return GetBool(ref m_isClientsPanelOn, IS_CLIENTS_PANEL_ON_KEY, IS_CLIENTS_PANEL_ON_DEFAULT);
        }
        set
        {
            SetBool(ref m_isClientsPanelOn, IS_CLIENTS_PANEL_ON_KEY, value);
        }
    }
	
	 private const string IS_QUESTS_PANEL_ON_KEY = "Prefs/IsQuestsPanelOn";
    public const bool IS_QUESTS_PANEL_ON_DEFAULT = true;
    private static bool? m_isQuestsPanelOn = null;
    public static bool IsQuestsPanelOn
    {
        get
        {
            return GetBool(ref m_isQuestsPanelOn, IS_QUESTS_PANEL_ON_KEY, IS_QUESTS_PANEL_ON_DEFAULT);
        }
        set
        {
            SetBool(ref m_isQuestsPanelOn, IS_QUESTS_PANEL_ON_KEY, value);
        }
    }
	
    private const string IS_SPEC_RESOURCES_PANEL_ON_KEY = "Prefs/IsSpecResourcesPanelOn";
    public const bool IS_SPEC_RESOURCES_PANEL_ON_DEFAULT = true;
    private static bool? m_isSpecResourcesPanelOn = null;
    public static bool IsSpecResourcesPanelOn
    {
        get
        {
            return GetBool(ref m_isSpecResourcesPanelOn, IS_SPEC_RESOURCES_PANEL_ON_KEY, IS_SPEC_RESOURCES_PANEL_ON_DEFAULT);
        }
        set
        {
            SetBool(ref m_isSpecResourcesPanelOn, IS_SPEC_RESOURCES_PANEL_ON_KEY, value);
        }
    }

    private const string MANAGEMENT_CAMERA_POSITION_KEY = "Prefs/CameraPosition";
    /// <summary>
    /// The defaults apply per component. If only the key ending in "/y" is missing, y falls back to
    /// -464 while x and z keep their stored values.
    /// </summary>
    public static UnityEngine.Vector3 MANAGEMENT_CAMERA_POSITION_DEFAULT = new UnityEngine.Vector3( 1423.2f, -464.0f, -1300.0f );
    private static UnityEngine.Vector3? m_managementCameraPosition = default(UnityEngine.Vector3?);
    public static UnityEngine.Vector3 ManagementCameraPosition {
		get {
			return GetVector3 (ref m_managementCameraPosition, MANAGEMENT_CAMERA_POSITION_KEY, MANAGEMENT_CAMERA_POSITION_DEFAULT);
		}
		set {
			SetVector3 (ref m_managementCameraPosition, MANAGEMENT_CAMERA_POSITION_KEY, value);
		}
    }

    private const string MANAGEMENT_CAMERA_ZOOM_KEY = "Prefs/CameraZoom";
    public static float MANAGEMENT_CAMERA_ZOOM_DEFAULT = 0.33f;
    private static float? m_managementCameraZoom = default(float?);
    public static float ManagementCameraZoom {
		get {
			return GetFloat (ref m_managementCameraZoom, MANAGEMENT_CAMERA_ZOOM_KEY, MANAGEMENT_CAMERA_ZOOM_DEFAULT);
		}
		set {
			SetFloat (ref m_managementCameraZoom, MANAGEMENT_CAMERA_ZOOM_KEY, value);
		}
    }

    /// <summary>
    /// Booleans are stored as int 1 or 0. Any other stored int reads as false; for example, a
    /// stored 2 returns false.
    /// </summary>
    private static bool GetBool(ref bool? cachedValue, string key, bool defaultValue)
    {
        if (!cachedValue.HasValue)
        {
            cachedValue = PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }
        return cachedValue.Value;
    }

    /// <summary>
    /// The first set before any get always writes, even if PlayerPrefs already holds the same
    /// value. Later sets with an unchanged value do nothing.
    /// </summary>
    private static void SetBool(ref bool? cachedValue, string key, bool value)
    {
        if (!cachedValue.HasValue || cachedValue.Value != value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            // Saving on every change flushes to disk at once, so a crash right after a set keeps
            // the new value.
            PlayerPrefs.Save();
            cachedValue = value;
        }
    }

    private static int GetInt(ref int? cachedValue, string key, int defaultValue)
    {
        if (!cachedValue.HasValue)
        {
            cachedValue = PlayerPrefs.GetInt(key, defaultValue);
        }
        return cachedValue.Value;
    }

    private static void SetInt(ref int? cachedValue, string key, int value)
    {
        if (!cachedValue.HasValue || cachedValue.Value != value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
            cachedValue = value;
        }
    }

    private static float GetFloat(ref float? cachedValue, string key, float defaultValue)
    {
        if (!cachedValue.HasValue)
        {
            cachedValue = PlayerPrefs.GetFloat(key, defaultValue);
        }
        return cachedValue.Value;
    }

    private static void SetFloat(ref float? cachedValue, string key, float value)
    {
        // The comparison is exact, so even a tiny float difference triggers a write and a Save.
        if (!cachedValue.HasValue || cachedValue.Value != value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
            cachedValue = value;
        }
    }


    private static Vector3 GetVector3(ref Vector3? cachedValue, string key, Vector3 defaultValue)
    {
        if (!cachedValue.HasValue)
        {
			// The keys are derived from the base key. For example, "Prefs/CameraPosition" becomes
			// "Prefs/CameraPosition/x", "/y" and "/z".
			float x = PlayerPrefs.GetFloat(key + "/x", defaultValue.x);
			float y = PlayerPrefs.GetFloat(key + "/y", defaultValue.y);
			float z = PlayerPrefs.GetFloat(key + "/z", defaultValue.z);
            cachedValue = new Vector3(x,y,z);
        }
        return cachedValue.Value;
    }

    private static void SetVector3(ref Vector3? cachedValue, string key, Vector3 value)
    {
        // Unity's Vector3 inequality is approximate, so a change smaller than its tolerance is
        // neither written nor cached.
        if (!cachedValue.HasValue || cachedValue.Value != value)
        {
			PlayerPrefs.SetFloat(key + "/x", value.x);
			PlayerPrefs.SetFloat(key + "/y", value.y);
			PlayerPrefs.SetFloat(key + "/z", value.z);
            PlayerPrefs.Save();
            cachedValue = value;
        }
    }
}
