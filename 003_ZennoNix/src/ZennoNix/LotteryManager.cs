/*
 * Singleton that tracks whether a new game day has arrived since the visit streak was last read.
 * The NewGameDayBecame handler sets IsNextDayInRowBecame, while Reset and GetCurrentDayInRow clear
 * it. Init calls Reset first, so the handler stays subscribed once.
 */
using System;
using UnityEngine;
using ZennoNix;
using ZennoNix.FBDialogs;
using ZennoNix.UserProfile;
using ZennoNix.Common;
using ZennoNix.UserSession;
using ZennoNix.Quests;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix
{
	public class LotteryManager
	{
		private static LotteryManager _instance;
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(LotteryManager));

		public static LotteryManager SharedInstance
		{
			get
			{
				return _instance ?? (_instance = new LotteryManager());
			}
		}

		public void Init()
		{
			LOG.Debug("LotteryManager Init");
			Reset();
			GameEventsManager.SharedInstance.NewGameDayBecame += NewGameDayBecame;
		}

		public void Reset()
		{
			IsNextDayInRowBecame = false;
			GameEventsManager.SharedInstance.NewGameDayBecame -= NewGameDayBecame;
		}

		public Boolean IsNextDayInRowBecame
		{
			get;
			private set;
		}
		
		public int GetCurrentDayInRow()
		{
			// Reading the streak consumes the flag, so IsNextDayInRowBecame stays false until the
			// next NewGameDayBecame.
			IsNextDayInRowBecame = false;
			return GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.VisitedDaysInRow;
		}

		private void NewGameDayBecame()
		{
			LOG.Debug("LotteryManager::NewGameDayBecame");
			IsNextDayInRowBecame = true;
		}
	}
}
