/*
 * Estimates server time from the local clock. InitTimer stores the offset between a server
 * timestamp and DateTime.Now, and Now adds that offset to the current local time.
 */
using System;
using log4net;

public class MainTimer {
    private static ILog LOG = LogManager.GetLogger(typeof(MainTimer));

    private static bool m_isInitialized = false;
    private static DateTime m_serverTime;
    private static DateTime m_localTime;
    private static TimeSpan m_delta;

    public static void InitTimer(DateTime time)
    {
        m_isInitialized = true;
        m_serverTime = time;
        m_localTime = DateTime.Now;
        // Example: a server time of 12:00:10 read at local 12:00:00 gives a delta of +10 s, so Now
        // later reports local time plus 10 s.
        m_delta = m_serverTime - m_localTime;
    }

    public static bool IsInitialized
    {
        get
        {
            return m_isInitialized;
        }
    }


    public static DateTime Now
    {
        get
        {
            if (m_isInitialized == false)
            {
                LOG.Error("MainTimer IS NOT INITIALIZED");
            }
            IxleNor.Debug.Assert(m_isInitialized, "MainTimer not initialized"); //Probably server got an error and didn't answer correctly, that's why timer wasn't inited
            return DateTime.Now + m_delta;
        }
    }
}
