/*
 * On start in a test build, creates a container and shows a throbber while LogReport.SendReport
 * sends a report for the current user. At the same time it shows a crash alert whose single button
 * closes the app.
 */
using System;
using iGUI;
using ZennoNix;
using ZennoNix.Common;
using ZennoNix.FBDialogs;
using UnityEngine;

/// <summary>
/// В тестовой сборке приложения показываем информация о том, как необходимо действовать при краше
/// </summary>
public class iGUICode_bugReport : MonoBehaviour
{
    [HideInInspector]
    public iGUIRoot root1;
    private static iGUICode_bugReport instance;
    /// <summary>
    /// Built in Start from a display bound to the new container; stays null until Start runs.
    /// </summary>
    private MessagesGUIContainer m_messages = null;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public static iGUICode_bugReport getInstance()
    {
        return instance;
    }

    void Start()
    {
        var mainscreen = root1.addElement<iGUIContainer>("DummyMainScreen");
        var display = new ActiveOnlyDialogDisplayImpl(mainscreen);
        m_messages = new MessagesGUIContainer(display);

        m_messages.ShowThrobber();
        var hideThrobber = new Action(() =>
        {
            m_messages.HideThrobber();
        });

        // Sends "not_authorized" in place of an ID when the profile manager is not yet
        // initialized.
        var userid = GameObjectGameSingleton<UserProfileManager>.GetInstance().IsInitialized() ? GameObjectGameSingleton<UserProfileManager>.GetInstance().GetUserID() : "not_authorized";
        // Either outcome hides the throbber, and the alert below is shown without waiting for the
        // send to finish.
        LogReport.SendReport(userid, (subject) =>
        {
            hideThrobber();
        }, (error) =>
        {
            hideThrobber();
        });

        m_messages.ShowAlert(Localization.Translate("IDS_CRASH_MESSAGE"),
            new string[] { Localization.Translate("IDS_QUIT") },
            (i) =>
            {
                RestartApp();
            });
    }

    void RestartApp()
    {
        // Ends the app through AndroidNativeApp's QuitApplication.
        AndroidNativeApp.Shared().QuitApplication();
    }
}
