/*
 * Lazily created singleton that reads the version string from the "_Configs/version" config once
 * and derives an integer bundle version from it.
 */
using Newtonsoft.Json;
using System;
using IxleNor;

namespace ZennoNix
{
	public class AppVersion
	{
		static AppVersion _instance = null;

		public string FullVersion { get; private set; }

		public int BundleVersion
		{ 
			get 
			{
				int val = 0;

				const string cddelimiter = "+";

				// "123+abc" gives index 3 and returns 123. A missing "+", a "+" at position 0 or a
				// non-numeric left part falls through to the clock.
				int index = FullVersion.IndexOf(cddelimiter);
			    if (index > 0)
			    {
			        String leftPart = FullVersion.Substring(0, index);
			        if (Int32.TryParse(leftPart, out val))
			        {
			            return val;
			        }
			    }

			    // The fallback is the current Unix time in seconds, so it differs from one read to
			    // the next.
			    TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1);
			    int secondsSinceEpoch = (int)t.TotalSeconds;
			    return secondsSinceEpoch;
			}
		}

		private AppVersion()
		{
			ConfigReader reader = new ConfigReader("_Configs/version");
			FullVersion = reader.GetValue("version");
		}

		public static AppVersion SharedInstance
		{
			get
			{
				return _instance ?? (_instance = new AppVersion());
			}
		}
	}
}
