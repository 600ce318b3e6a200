/*
 * Does nothing for every operation: Check reports false, so a manager holding it never
 * reschedules.
 */
using System;
using UnityEngine;
using ZennoNix.UserProfile;

namespace ZennoNix.Notifications
{
    public class NotificationsImplEmpty : INotificationsImpl
    {
        public NotificationsImplEmpty() : base()
        {
        }


        public bool Check()
        {
            return false;
        }

        public void CancelAll()
        {
        }

        public void Schedule(DateTime at, string withText)
        {
        }

        public void ClearBadge()
        {
        }
    }
}
