/*
 * Keeps one scheduled time per notification event and mirrors all of them into a platform
 * notification implementation. Scheduling any event cancels every pending notification, then
 * re-adds each stored time that is still in the future with its translated text. Every five
 * minutes Update asks the implementation to Check and reschedules only when it returns true.
 * Pause, focus and quit events clear the badge.
 */
using System;
using UnityEngine;
using ZennoNix.UserProfile;

public class NotificationsManager : GameObjectGameSingleton<NotificationsManager>
{
    public enum NotificationEvent
    {
        /// <summary>
        /// FIRST_EVENT and ENERGY_RESTORED both equal 0, so the real events are 0 to 2 and
        /// EVENTS_COUNT is 3, which sizes the arrays below.
        /// </summary>
        FIRST_EVENT,
        ENERGY_RESTORED = 0,
        STAMINA_RESTORED,
        LOTTERY_READY,
        EVENTS_COUNT
    }
    
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(NotificationsManager));
    
	//as we have non persisted cache, it's not necessary to check notifications more frequently
	//it's just necessary to check is they shown... and reschedule if necessary
    private static TimeSpan CheckPeriod = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Indexed by event value, so this order must match the enum: index 0 is energy, 1 is stamina
    /// and 2 is lottery.
    /// </summary>
    private string[]        m_eventNames =  {
        "IDS_NOTIFICATIONS_ENERGY_RESTORED",
        "IDS_NOTIFICATIONS_STAMINA_RESTORED",
        "IDS_NOTIFICATIONS_LOTTERY_READY"
    };

    /// <summary>
    /// Starting one period in the past makes the first Update after construction run a check.
    /// </summary>
    private DateTime    m_lastCheckDate = DateTime.Now - CheckPeriod;
    private DateTime[]  m_eventsScheduledAt = new DateTime[(int)NotificationEvent.EVENTS_COUNT];

	ZennoNix.Notifications.INotificationsImpl notificationsImpl = new ZennoNix.Notifications.NotificationsImplEmpty();
	
	protected override void InitSingletonInstance() {
		notificationsImpl = new ZennoNix.Notifications.NotificationsImplEmpty();
		// The empty implementation is overwritten at once, so the Android implementation is the
		// one in use on every platform.
		notificationsImpl = new ZennoNix.Notifications.NotificationsImplAndroid();
		notificationsImpl.ClearBadge();
	}
	
	void Update ()
	{
		if (m_lastCheckDate + CheckPeriod < DateTime.Now)
		{
			m_lastCheckDate = DateTime.Now;
			
			if (notificationsImpl.Check())
			{
				RescheduleNotifications ();
			}
			LOG.Debug("Checking notifications");
		}
	}
	
	void OnApplicationPause (bool pause)
	{
		notificationsImpl.ClearBadge();	
	}
	
	void OnApplicationFocus (bool pause)
	{
		notificationsImpl.ClearBadge();	
	}
	
	void OnApplicationQuit()
	{
		notificationsImpl.ClearBadge();	
	}

    public void ScheduleEventAt(NotificationEvent notifEvent, DateTime at)
    {
        LOG.Debug("Scheduling notification at " + at.ToString() + " of type " + notifEvent.ToString());
        m_eventsScheduledAt[(int)notifEvent] = at;
        RescheduleNotifications();
    }
	
	private void RescheduleNotifications()
	{
		notificationsImpl.CancelAll();
        for (int i=0; i<(int)NotificationEvent.EVENTS_COUNT; i++)
		{
			// CompareTo returns 1 only for times strictly later than now. Past entries and
			// never-set entries, which hold DateTime.MinValue, are skipped.
			if (m_eventsScheduledAt[i].CompareTo (DateTime.Now) == 1)
			{	
				notificationsImpl.Schedule(m_eventsScheduledAt[i],  ZennoNix.Localization.Translate(m_eventNames[i]));
			}
		}		
	}
}
