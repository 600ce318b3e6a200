/*
 * Reads a login event's user identifier and its time, which is parsed with the ISO format and
 * invariant culture.
 */
using System;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;

using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
	/// <summary>
	/// Login event.
	/// </summary>
	public class UPLoginEvent : UPEvent
	{
		public UPLoginEvent(JMEvent eventRaw) : base(eventRaw)
		{
			UUID = eventRaw.@params.uuid;
			// ParseEvent checks that time and uuid are non-null before this constructor runs on
			// that path.
			Time = DateTime.ParseExact(eventRaw.@params.time, UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Login time.
		/// </summary>
		public DateTime Time { get; private set; }

		/// <summary>
		/// User unique identifier.
		/// </summary>
		public string UUID { get; private set; }

		public override string ToString()
		{
			return base.ToString() + "/" + UUID + "/" + Time;
		}
	};
}
