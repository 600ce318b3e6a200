/*
 * Adds an on-screen Send Logs button that lets a tester type a comment, submit a log report and
 * then see progress and the outcome. OnGUI works as a small state machine over three flags checked
 * in priority order: the comment window, the sending notice, the result box, and otherwise the
 * button. PerformSendLogs starts the report, and its success and error callbacks move the display
 * from sending to result. OK on the result returns to the button.
 */
using System;
using log4net;
using ZennoNix.UserProfile;
using UnityEngine;

public class DebugSendLogs : MonoBehaviour 
{
    #region Constructor

    static ILog LOG = LogManager.GetLogger(typeof(DebugSendLogs));

    /// <summary>
    /// Public, so it can be set in the inspector to keep the button in non-debug builds.
    /// </summary>
    public bool enabledInRelease;

    void Start()
    {
        // uses in both iOS and Android projects
        if (!Debug.isDebugBuild && !enabledInRelease)
        {
            // A disabled behaviour no longer gets OnGUI calls, so nothing is drawn in non-debug
            // builds unless enabledInRelease is set.
            enabled = false;
            return;
        }
    }

    void OnGUI()
    {
        if (m_showSendLogs)
        {
            DrawSendLogsWindow();
            return;
        }

        if (m_showSending)
        {
            DrawSending();
            return;
        }

        if (m_showResult)
        {
            DrawResult();
            return;
        }

        // GUI.Button returns true only while handling the click event, so BeginSendLogs runs once
        // per click even though OnGUI runs several times per frame.
        if (GUI.Button(new Rect(buttonPosition.x, buttonPosition.y, 90, 20), "Send Logs"))
        {
            BeginSendLogs();
        }
    }

    private string m_logMessage = string.Empty;
    private Vector2 m_scrollPos = Vector2.zero;
    private string m_result = string.Empty;

    public Vector2 buttonPosition = new Vector2(1, 38);
    public Rect windowRect = new Rect(95, 40, 290, 200);

    #endregion


    #region Private

    private void BeginSendLogs()
    {
        m_showSendLogs = true;
        m_logMessage = string.Empty;
    }

    private void DrawSendLogsWindow()
    {
        GUILayout.BeginArea(windowRect);
        GUILayout.BeginVertical();

            GUILayout.Label("Comment: ");


            m_scrollPos = GUILayout.BeginScrollView(m_scrollPos);
            m_logMessage = GUILayout.TextArea(m_logMessage);
            GUILayout.EndScrollView();

            GUILayout.BeginHorizontal();
                if (GUILayout.Button("Send"))
                {
                    // PerformSendLogs raises m_showSending before the window flag is cleared, so
                    // the next OnGUI pass already shows the sending notice.
                    PerformSendLogs(m_logMessage);
                    m_showSendLogs = false;
                }

                if (GUILayout.Button("Cancel"))
                {
                    m_logMessage = String.Empty;
                    m_showSendLogs = false;
                }
            GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    private void DrawSending()
    {
        GUILayout.BeginArea(windowRect);
        GUILayout.BeginVertical();
                        
        GUILayout.Label("Sending...");

        GUILayout.EndVertical();
        GUILayout.EndArea();        
    }

    private void DrawResult()
    {
        GUILayout.BeginArea(windowRect);
        GUILayout.BeginVertical();
                        
        GUILayout.TextArea("Result: " + m_result);

        if (GUILayout.Button("OK"))
        {
            m_showResult = false;
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();        
    }
        

    private void PerformSendLogs(string comment)
    {
        m_showSending = true;
        // Without an initialized profile manager, the report is sent under the literal id
        // "not_authorized".
        LogReport.SendReport(GameObjectGameSingleton<UserProfileManager>.GetInstance().IsInitialized() ? GameObjectGameSingleton<UserProfileManager>.GetInstance().GetUserID() : "not_authorized", 
        "(Sent manually with Send Logs button)\n" + comment, 
        
        // Ok
        (subject) =>
        {            
            m_showSending = false;            

            m_showResult = true;
            m_result = "OK\nid:\n" + subject;            
        },

        // Error
        (error) =>
        {                        
            m_showSending = false; 

            m_showResult = true;
            m_result = error;
        });
    }
    
    private bool m_showSendLogs;
    private bool m_showSending;
    private bool m_showResult;

    #endregion      
}
