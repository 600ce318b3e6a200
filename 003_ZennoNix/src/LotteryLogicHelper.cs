/*
 * Runs the daily lottery flow for one caller, identified by an ID that appears only in log lines.
 * ShowLotteryPrize schedules the next lottery-ready notification, picks a random prize for the
 * current visit streak and grants it to the profile. It then asks the LotteryGUIDirector to show
 * the prize and wires up dismissal and sharing. SetGUIDirector must be called before
 * ShowLotteryPrize.
 */
using UnityEngine;
using System;
using ZennoNix;
using IxleNor;
using ZennoNix.UserProfile;
using ZennoNix.Catalog;
using ZennoNix.FBDialogs;
using ZennoNix.UserSession;

public class LotteryLogicHelper
{
	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(LotteryLogicHelper));
	private LotteryGUIDirector m_guiDirector;
	private String m_id;
	
	public LotteryLogicHelper(String id)
	{
		m_id = id;
		LOG.Debug("LotteryLogicHelper started: " + m_id);
	}

	public void SetGUIDirector(LotteryGUIDirector guiDirector)
	{
		IxleNor.Debug.Assert(guiDirector != null);
		m_guiDirector = guiDirector;
	}

	/// <summary>
	/// Reads the flag LotteryManager sets on a new game day. GetCurrentDayInRow clears it, and
	/// ShowLotteryPrize calls that method.
	/// </summary>
	public Boolean IsNextDayInRowBecame()
	{
		return LotteryManager.SharedInstance.IsNextDayInRowBecame;
	}

	public void ShowLotteryPrize()
	{
		IxleNor.Debug.Assert(m_guiDirector != null);

		LOG.Debug("LotteryLogicHelper(" + m_id + "):ShowLotteryPrize");
		DateTime notificationTime = DateTime.Now;
		TimeSpan gameDayStartTimeSpan = TimeSpan.Parse(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.game_day_start"));
		TimeSpan gameDayNotificationTimeSpan = TimeSpan.Parse(CatalogManager.Shared.ConstantsManager.GetStringConstant("const.game_day_start_notification"));

		// Example: if the game day starts at 04:00 and it is now 10:00, today's 04:00 has passed,
		// so the next day is used.
		notificationTime = notificationTime.Date + gameDayStartTimeSpan;
		if (notificationTime.CompareTo(DateTime.Now) <= 0)
		{
			notificationTime = notificationTime.AddDays(1.0);
		}
		// Only the date of the chosen day is kept. The notification fires on that date at the
		// notification time span, not at the start time span.
		notificationTime = notificationTime.Date + gameDayNotificationTimeSpan;
		GameObjectGameSingleton<NotificationsManager>.GetInstance().ScheduleEventAt(NotificationsManager.NotificationEvent.LOTTERY_READY, notificationTime);

		// Reading the streak also clears LotteryManager.IsNextDayInRowBecame.
		var daysInRow = LotteryManager.SharedInstance.GetCurrentDayInRow();
		var allPrizes = CatalogManager.Shared.LotteryPrizesManager.GetLotteryPrizeForDaysInRow(daysInRow);

		// With no prizes, nothing is granted or shown, but the notification above has already been
		// scheduled.
		if (allPrizes.Count == 0)
		{
			LOG.Debug("There is not prizes for this DaysInRow number: " + LotteryManager.SharedInstance.GetCurrentDayInRow());
			return;
		}

		// Unity's integer Random.Range excludes the upper bound, so any index from 0 to Count-1
		// can be picked.
		var randomPrize = allPrizes[UnityEngine.Random.Range(0, allPrizes.Count)];

		// The reward is granted before the popup appears, so closing it without sharing keeps the
		// prize.
		GameObjectGameSingleton<UserProfileManager>.GetInstance().ReceivePrizeForEveryDayLottery(randomPrize.Reward);

		// The day shown cycles from 1 to LotteryDaysCount. With 7 days, streak 8 shows 1, and
		// streak 14 shows 7 instead of 0.
		m_guiDirector.ShowLotteryPrize(daysInRow % CatalogManager.Shared.LotteryPrizesManager.LotteryDaysCount == 0 ? CatalogManager.Shared.LotteryPrizesManager.LotteryDaysCount : daysInRow % CatalogManager.Shared.LotteryPrizesManager.LotteryDaysCount, randomPrize.Reward, (prizeScreen) => {
			m_guiDirector.HideLotteryPrize(prizeScreen);
		}, (prizeScreen) =>
		{
			// Guests get the Facebook-required alert. Other users get the popup made passive while
			// sharing runs; it is hidden on success and re-enabled on the second callback or on an
			// error.
			if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
			{
				m_guiDirector.ShowNotFBAlert();
			}
			else
			{
				m_guiDirector.DisableLotteryPrize(prizeScreen);
				ShareingHelper.ShareLotteryReward(() =>
				{
					m_guiDirector.HideLotteryPrize(prizeScreen);
				}, () =>
				{
					m_guiDirector.EnableLotteryPrize(prizeScreen);	
				}, (error) =>
				{
					LOG.Error("Every day lottery sharing error: " + error);
					m_guiDirector.EnableLotteryPrize(prizeScreen);
					m_guiDirector.m_messagesGUI.ShowFBSharingFailedAlert();
				});	
			}
		});
	}
}
