using System;
using System.IO;
using UnityEngine;
using log4net.Appender;

/// <summary>
/// Bug reports: there is no report server to send to, so each report is written as a file to the
/// folder that the "report_folder" setting of _Configs/server names (beside the program when
/// relative). A report holds the user, the comment and the logged errors and warnings. The object
/// lives from the startup scene on and outlives a crash; while it does, the warnings (among them
/// the crash and its stack, which the exceptions handler logs as a warning) are kept for the report.
/// </summary>
public class LogReport : MonoBehaviour
{
    ReportLogAppender m_warnings;

    void Awake()
    {
        m_warnings = new ReportLogAppender();
        m_warnings.Layout = new log4net.Layout.PatternLayout("%date [%thread] %-5level %logger - %message%n");
        m_warnings.AddFilter(new log4net.Filter.LevelRangeFilter { LevelMin = log4net.Core.Level.Warn, LevelMax = log4net.Core.Level.Warn });
        m_warnings.ActivateOptions();
        ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.AddAppender(m_warnings);
    }

    void OnDestroy()
    {
        ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(m_warnings);
    }

    public static void SendReport(string userId, Action<string> onOk, Action<string> onError)
    {
        SendReport(userId, string.Empty, onOk, onError);
    }

    /// <summary>
    /// Calls onOk with the report's subject once it is written, or onError with the reason.
    /// </summary>
    public static void SendReport(string userId, string comment, Action<string> onOk, Action<string> onError)
    {
        DateTime now = DateTime.Now;
        string subject = string.Format("Report from {0} at {1:yyyy-MM-dd HH:mm:ss}", userId, now);
        try
        {
            string folder = new IxleNor.ConfigReader("_Configs/server").GetValue("report_folder");
            folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            Directory.CreateDirectory(folder);
            string text = subject + "\n" + comment + "\n\n" + string.Join("\n", ReportLogAppender.ReportedEvents.ToArray());
            File.WriteAllText(Path.Combine(folder, string.Format("report_{0:yyyyMMdd_HHmmss_fff}.txt", now)), text);
        }
        catch (Exception e)
        {
            if (onError != null)
                onError(e.Message);
            return;
        }
        if (onOk != null)
            onOk(subject);
    }
}
