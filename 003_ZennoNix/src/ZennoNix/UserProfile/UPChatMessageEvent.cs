/*
 * Turns a chat message event's raw parameters into a message string and a time parsed with the ISO
 * format.
 */
using System;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;

using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
	/// <summary>
	/// Chat message event.
	/// </summary>
	public class UPChatMessageEvent : UPEvent
	{
		public UPChatMessageEvent(JMEvent eventRaw) : base(eventRaw)
		{
			Message = eventRaw.@params.message;
			// ParseEvent checks that time and message are non-null before building this event, so
			// on that path ParseExact always receives a string.
			Time = DateTime.ParseExact(eventRaw.@params.time, UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Message time.
		/// </summary>
		public DateTime Time { get; private set; }

		/// <summary>
		/// Message.
		/// </summary>
		public string Message { get; private set; }

		public override string ToString()
		{
			return base.ToString() + "/" + Message + "/" + Time;
		}
	};
}
