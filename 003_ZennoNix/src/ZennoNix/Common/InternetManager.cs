using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxleNor;

namespace ZennoNix.Common
{
	/// <summary>
	/// A singleton class that monitors internet connection and fires callbacks if the internet
	/// is lost or restored.
	/// </summary>
	public class InternetManager : MonoBehaviour
	{
		/// <summary>
		/// Both strategies stay null until Init is called; without them OnInternetLost reports
		/// failure right away.
		/// </summary>
		private System.Action<System.Action> RestoreInternetStrategy { get; set; }
		private System.Action InternetLostCompletelyStrategy { get; set; }
		
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(InternetManager));		
		
		private List<Action<bool>> m_restoreInternetStrategyActions;
		
		// Stores instances of WaitInternetRestoredEntry
		private List<WaitInternetRestoredEntry> m_waitInternetRestoredEntries;
		
		private Ping m_ping;
		
		private static InternetManager _instance;
		
		private System.DateTime pingStartTime;
		
		/// <summary>
		/// Lazily creates a host GameObject; no DontDestroyOnLoad is called, so a scene change can
		/// destroy it and a new one is then created.
		/// </summary>
		public static InternetManager GetInstance()
		{
			if(InternetManager._instance == null) 
			{
				GameObject instance = new GameObject("InternetManager");
				InternetManager._instance = instance.AddComponent<InternetManager>();
			}
			return InternetManager._instance; 
		}
		
		public void Init(System.Action<System.Action> restoreInternetStrategy, System.Action internetLostCompletelyStrategy)
		{
			IxleNor.Debug.Assert(restoreInternetStrategy != null && internetLostCompletelyStrategy != null);
			this.RestoreInternetStrategy = restoreInternetStrategy;
			this.InternetLostCompletelyStrategy = internetLostCompletelyStrategy;
		}
		
		void Awake()
		{
			m_waitInternetRestoredEntries = new List<WaitInternetRestoredEntry>();
		}
				
		/// <summary>
		/// Pings run only while someone is waiting, and stop when the wait list becomes empty.
		/// </summary>
		void Update()
		{
			if(m_waitInternetRestoredEntries.Count == 0)
			{
				return;
			}
			
			if(m_ping == null)
			{
				LOG.Debug("Starting ping");
				m_ping = new Ping(new IxleNor.ConfigReader("_Configs/server").GetValue("ping_address"));
				pingStartTime = System.DateTime.Now;
			}
			else if(System.DateTime.Now.Ticks - pingStartTime.Ticks > new System.TimeSpan(0, 0, 2).Ticks
				|| m_ping.isDone && m_ping.time < 0)
			{
				LOG.Debug("Restarting ping");
				m_ping = new Ping(new IxleNor.ConfigReader("_Configs/server").GetValue("ping_address"));
				pingStartTime = System.DateTime.Now;	
			}	
			
			bool internetBecameAvailable = false;
			
			// Both OS reachability and a successful ping are required, so a captive network
			// without a ping reply does not count.
			if(Application.internetReachability != NetworkReachability.NotReachable
				&& m_ping.isDone && m_ping.time > 0)
			{
				LOG.Debug("Internet became available, ping time: " + m_ping.time);
				internetBecameAvailable = true;
			}
			
			Queue<WaitInternetRestoredEntry> entriesToDelete = new Queue<WaitInternetRestoredEntry>();
			
			foreach(WaitInternetRestoredEntry entry in m_waitInternetRestoredEntries)
			{
				// An entry whose time runs out gets false; when internet returns, every pending
				// entry gets true in the same frame.
				if(entry.EndTime.Ticks <= System.DateTime.Now.Ticks || internetBecameAvailable)
				{
					entry.Handler(internetBecameAvailable);
					entriesToDelete.Enqueue(entry);
				}
			}		
			
			// Since we can't modify list we are iterating - removing at processed entries
			foreach(WaitInternetRestoredEntry entry in entriesToDelete)
			{
				m_waitInternetRestoredEntries.Remove(entry);
			}		
			
			if(m_waitInternetRestoredEntries.Count == 0)
			{
				LOG.Debug("Stopping ping");
				m_ping = null;
			}
		}
		
		/// <summary>
		/// The time is in milliseconds; -1 waits with no limit until the internet comes back.
		/// </summary>
		public void WaitInternetRestored(int time, System.Action<bool> handler)
		{
			LOG.Debug("WaitInternetRestored: " + time);
			m_waitInternetRestoredEntries.Add(new WaitInternetRestoredEntry(time, handler));
		}
		
		public void OnInternetLost(System.Action<bool> handler)
		{
			IxleNor.Debug.Assert(handler != null);

			LOG.Debug("OnInternetLost");
			
			// Concurrent losses share one restore scenario; handlers registered while it runs are
			// collected and all called together when it ends.
			if(this.RestoreInternetStrategy != null)
			{				
				System.Action addAction = delegate(){
					m_restoreInternetStrategyActions.Add(delegate(bool isInternetAvailable) { handler(isInternetAvailable); });
				};
				
				// No scenario of restoring internet is started yet
				if(m_restoreInternetStrategyActions == null)
				{
					m_restoreInternetStrategyActions = new List<Action<bool>>();
					addAction.Invoke();				
						
					// Start new scenario - restoring internet
					this.RestoreInternetStrategy.Invoke( delegate {
						// The result comes from a blocking check made at the moment the strategy
						// calls back, not from the wait outcome.
						bool isInternetAvailable = NetworkHelper.IsInternetAvailable();
						
						// Internet is restored - call back all actions (from all entries) that was
						// registered while restoring internet scenario was running
						m_restoreInternetStrategyActions.ForEach(delegate(Action<bool> action) { action.Invoke(isInternetAvailable); });
						// Cleared after the callbacks, so a handler that calls OnInternetLost
						// during the callback adds to the list being iterated, and ForEach then
						// throws.
						m_restoreInternetStrategyActions = null;
				
						// Runs only after all handlers, and only when the check failed.
						if(!isInternetAvailable && this.InternetLostCompletelyStrategy != null)
						{
							this.InternetLostCompletelyStrategy();
						}
					});
				}
				// Internet restoring scenario has been started (maybe by a request from other module)
				else
				{
					// Just add action to call it back later
					addAction.Invoke();
				}
			}
			else // no restore internet strategy - just call handler and InternetLostCompletelyStrategy (if there is one)
			{
				handler(false);
				
				if(this.InternetLostCompletelyStrategy != null)
				{
					this.InternetLostCompletelyStrategy();
				}
			}
		}
		
		private class WaitInternetRestoredEntry
		{
			public WaitInternetRestoredEntry(int time, System.Action<bool> handler)
			{
				if(time != -1)
				{
					// Non-negative times are offsets from construction time, e.g. 30000 ends 30 s
					// later.
					this.EndTime = System.DateTime.Now.Add(new System.TimeSpan(0, 0, 0, 0, time));
				}
				else
				{
					this.EndTime = System.DateTime.MaxValue;
				}
				this.Handler = handler;
			}
			
			public System.DateTime EndTime { get; private set; }
			public System.Action<bool> Handler { get; private set; }
		}
	}
}
