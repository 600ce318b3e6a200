/*
 * Checks connectivity first by reachability and then by a ping to the configured address, which is
 * polled on the calling thread.
 */
using UnityEngine;
using IxleNor;

namespace ZennoNix
{
	public class NetworkHelper
	{
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(NetworkHelper));
		
		public static bool IsInternetAvailable()
		{
			LOG.Debug("IsInternetAvailable starts");
			NetworkReachability internetReachability = Application.internetReachability;
			if(internetReachability == NetworkReachability.NotReachable)
			{
				LOG.Debug("IsInternetAvailable ends: false");
				return false;
			}
			
			Ping p = new Ping(new IxleNor.ConfigReader("_Configs/server").GetValue("ping_address"));
			
			bool done = false;
			
			// Polls up to 20 times with 50 ms sleeps, blocking the caller for up to about one
			// second.
			for(int i = 0; i < 20; i++)
			{
				done = p.isDone;
				LOG.Debug("IsInternetAvailable ping: " + done);
				if(done)
				{
					break;
				}
				System.Threading.Thread.Sleep(50);
			}
			
			LOG.Debug("IsInternetAvailable ends after ping: " + done + ", time: " + p.time);			
			// Returns true only when the ping finished and reported a positive time. An unfinished
			// or failed ping gives false.
			return p.isDone && p.time > 0;
		}
	}
}
