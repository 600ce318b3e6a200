using System.Collections.Generic;
using log4net.Core;

namespace log4net.Appender
{
    /// <summary>
    /// Leads the log4net events it gets (Error and above, as ExceptionsHandlerInitializer sets it
    /// up) to the bug-report handling: each is kept for the report and the bug-report screen is
    /// shown.
    /// </summary>
    public class ReportLogAppender : AppenderSkeleton
    {
        public static readonly List<string> ReportedEvents = new List<string>();

        protected override void Append(LoggingEvent loggingEvent)
        {
            ReportedEvents.Add(RenderLoggingEvent(loggingEvent));
            ExceptionsHandlerInitializer.ShowBugReportScreen();
        }
    }
}
