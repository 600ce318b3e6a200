using System.Collections.Generic;
using log4net.Core;

namespace log4net.Appender
{
    /// <summary>
    /// Keeps the log4net events it gets (Error and above, as ExceptionsHandlerInitializer sets it
    /// up) for the bug report that LogReport writes.
    /// </summary>
    public class ReportLogAppender : AppenderSkeleton
    {
        public static readonly List<string> ReportedEvents = new List<string>();

        protected override void Append(LoggingEvent loggingEvent)
        {
            ReportedEvents.Add(RenderLoggingEvent(loggingEvent));
        }
    }
}
