/*
 * Forwards notification requests to static methods of an Android Java class. Check cancels
 * notifications already shown and returns false, so the manager never reschedules because of it.
 * Scheduled times go to Java as invariant-culture strings in the ISO format from UPConstants.
 * ClearBadge does nothing.
 */
using System;
using UnityEngine;
using ZennoNix.UserProfile;

namespace ZennoNix.Notifications
{
    public class NotificationsImplAndroid : INotificationsImpl
    {
        private AndroidJavaClass m_javaProxy;

        public NotificationsImplAndroid() : base()
        {
            m_javaProxy = new AndroidJavaClass("com.brilarex.fishing.GameActivity");
        }


        public bool Check()
        {
            m_javaProxy.CallStatic("CancelShownNotifications");
            return false;
        }

        public void CancelAll()
        {
            m_javaProxy.CallStatic("CancelScheduledNotifications");
        }

        public void Schedule(DateTime at, string withText)
        {
            // The invariant culture keeps the date text independent of the device locale, so the
            // Java side receives a stable format.
            m_javaProxy.CallStatic("ScheduleNotification",at.ToString(UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture), withText);
        }

        public void ClearBadge()
        {
        }
    }
}
