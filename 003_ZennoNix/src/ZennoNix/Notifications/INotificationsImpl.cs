using System;

namespace ZennoNix.Notifications
{
    /// <summary>
    /// The platform's local notifications.
    /// </summary>
    public interface INotificationsImpl
    {
        /// <summary>
        /// Whether the scheduled notifications must be scheduled again.
        /// </summary>
        bool Check();

        void CancelAll();

        void Schedule(DateTime at, string withText);

        void ClearBadge();
    }
}
