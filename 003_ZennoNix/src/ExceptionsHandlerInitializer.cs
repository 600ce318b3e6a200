/*
 * Sends runtime failures to a bug report screen. Unity exceptions and asserts are logged as
 * warnings and then open the screen. log4net is configured with a ReportLogAppender that receives
 * only events at Error level or above. The screen itself is shown by destroying every scene object
 * except a few managers found by name, then asking SceneLoader for the bug report scene.
 */
using System;
using System.Collections.Generic;
using log4net;
using UnityEngine;
using ZennoNix;

public class ExceptionsHandlerInitializer {
    private static ILog LOG = LogManager.GetLogger(typeof(ExceptionsHandlerInitializer));

    public static void InitializeAssertsAndExceptionsHandler()
    {
        //subscribe on unity exceptions and asserts
        Application.LogCallback logCallback = (string logString, string stackTrace, LogType type) =>
        {
            // Ordinary logs and warnings pass through the callback without any action.
            if (type.Equals(LogType.Exception) || type.Equals(LogType.Assert))
            {
                LOG.Warn(logString + ":\n" + stackTrace);
                ShowBugReportScreen();
            }
        };

        Application.RegisterLogCallback(logCallback);

        //subscribe on log4net errors
        log4net.Layout.PatternLayout layout = new log4net.Layout.PatternLayout();
        layout.ConversionPattern = "%date [%thread] %-5level %logger - %message%n";
        layout.ActivateOptions();

        log4net.Appender.ReportLogAppender logger = new log4net.Appender.ReportLogAppender();
        logger.Name = "ReportLogAppender";
        // With an Error threshold, Debug, Info and Warn events never reach this appender,
        // including the warning written by the log callback above.
        logger.Threshold = log4net.Core.Level.Error;
        logger.Layout = layout; 
        logger.ActivateOptions();

        log4net.Config.BasicConfigurator.Configure(logger);
    }

    public static void ShowBugReportScreen()
    {
        GameObject[] gameObjects = (GameObject[])UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject));
        List<GameObject> exceptedGameObjects = new List<GameObject>();
        
        //We need to add core scene objects to excepted list, not to destroy it when new screen called
        GameObject go = GameObject.Find("LogReport");
        // Each kept object is looked up by its exact name, and a name with no match is simply not
        // protected.
        if (go != null) exceptedGameObjects.Add(go);
        go = GameObject.Find("MilerixLogManager");
        if (go != null) exceptedGameObjects.Add(go);
        go = GameObject.Find("ProfileManager");
        if (go != null) exceptedGameObjects.Add(go);
        go = GameObject.Find("AudioManager");
        if (go != null) exceptedGameObjects.Add(go);

        foreach (GameObject tmpGo in gameObjects)
        {
            if (exceptedGameObjects.IndexOf(tmpGo) == -1)
                GameObject.Destroy(tmpGo);
        }

        SceneLoader.ShowBugReportScreen();
    }
}
