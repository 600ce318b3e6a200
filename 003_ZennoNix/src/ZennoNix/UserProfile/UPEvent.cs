/*
 * Base for user profile events parsed from JSON. DeserializeFromJSON or DeserializeFromObject
 * reads the "events" array into raw JMEvent records. ParseEvent then picks a subclass by the
 * numeric type, after checking that the parameters the subclass needs are present. Each event
 * keeps its raw record, so Type and ID read and write through it and Serialize2JSON encodes it
 * back. An event with an unknown type or a missing parameter becomes a null entry in the result
 * array.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;

using ZennoNix.UserProfile.JSONModel;
using IxleNor.Common;

namespace ZennoNix.UserProfile
{
	/// <summary>
	/// User profile event.
	/// </summary>
	public class UPEvent
	{
		#region Logger
		static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(UPEvent));
		#endregion


		/// <summary>
		/// IsCustomEvent counts values above 1024 as custom, so types 1 to 4 are predefined.
		/// </summary>
		public enum EventType
		{
			// predefined events have id less than 1024
			LoginEvent = 1,
			ItemPurchasedEvent = 2,
			PurchaseFailedEvent = 3,
			TournamentEvent = 4,

			// custom events have no limitation and are not related to event predefined set
			ChatMessageEvent = 1025,
			FriendRequestEvent = 1026,
			FriendResponseEvent = 1027,
		};

		protected UPEvent(JMEvent eventRaw)
		{
			EventRaw = eventRaw;
		}

		#region Properties
		/// <summary>
		/// Private, so subclasses read their parameters from the record passed to their own
		/// constructor.
		/// </summary>
		JMEvent EventRaw { get; set; }

		public EventType Type
		{
			// The cast is unchecked, so an integer with no matching member still yields an
			// EventType value.
			get { return (EventType) EventRaw.type; }
			private set { EventRaw.type = (int) value; }
		}

		public string ID
		{
			get { return EventRaw.id; }
			private set {EventRaw.id = value; }
		}
		#endregion


		/// <summary>
		/// Logs and returns null for an unrecognised type, or when a parameter that the chosen
		/// subclass reads is null, so callers must expect null.
		/// </summary>
		public static UPEvent ParseEvent(JMEvent eventRaw)
		{
			if (eventRaw.type == (int)UPEvent.EventType.LoginEvent)
			{
				if (eventRaw.@params.time == null || eventRaw.@params.uuid == null)
				{
					LOG.Error("Invalid LoginEvent parameters.");
					return null;
				}

				return new UPLoginEvent(eventRaw);
			}
			
			if (eventRaw.type == (int)UPEvent.EventType.ChatMessageEvent)
			{
				if (eventRaw.@params.time == null || eventRaw.@params.message == null)
				{
					LOG.Error("Invalid ChatMessageEvent parameters.");
					return null;
				}

				return new UPChatMessageEvent(eventRaw);
			}
			
			if (eventRaw.type == (int)UPEvent.EventType.TournamentEvent)
			{
				if (eventRaw.@params.dictionary == null)
				{
					LOG.Error("Invalid TournamentEvent parameters.");
					return null;
				}

				return new UPTournamentEvent(eventRaw);
			}
			
			if (eventRaw.type == (int)UPEvent.EventType.FriendRequestEvent)
			{
				if (eventRaw.@params.user_id == null ||
					eventRaw.@params.user_name == null)
				{
					LOG.Error("Invalid FriendRequestEvent parameters.");
					return null;
				}

				return new UPFriendRequestEvent(eventRaw);
			}
			
			if (eventRaw.type == (int)UPEvent.EventType.FriendResponseEvent)
			{
				// accepted is required because UPFriendResponseEvent casts it to bool.
				if (eventRaw.@params.user_id == null ||
					eventRaw.@params.user_name == null ||
					eventRaw.@params.accepted == null)
				{
					LOG.Error("Invalid FriendResponseEvent parameters.");
					return null;
				}

				return new UPFriendResponseEvent(eventRaw);
			}
			
			if (eventRaw.type == (int)UPEvent.EventType.ItemPurchasedEvent)
			{
				// quantity is required because UPItemPurchasedEvent casts it to int.
				if (eventRaw.@params.itemId == null ||
					eventRaw.@params.quantity == null)
				{
					LOG.Error("Invalid ItemPurchasedEvent parameters.");
					return null;
				}

				return new UPItemPurchasedEvent(eventRaw);
			}
			
			if (eventRaw.type == (int)UPEvent.EventType.PurchaseFailedEvent)
			{
				if (eventRaw.@params.error == null)
				{
					LOG.Error("Invalid PurchaseFailedEvent parameters.");
					return null;
				}
				
				return new UPPurchaseFailedEvent(eventRaw);
			}

			LOG.Error("Unknown event type: " + eventRaw.type);
			return null;
		}


		public static UPEvent[] DeserializeFromJSON(string jsonString)
		{
			JObject json = JObject.Parse(jsonString);
			
			JArray jEvents = JsonClassHelper.GetJToken<JArray>(json, "events");
			if (jEvents != null)
			{
				// Produces one ParseEvent result per array element, so the output has the same
				// length as "events" and may contain nulls.
				return new List<JMEvent>((JMEvent[])JsonClassHelper.ReadArray<JMEvent>(jEvents, JsonClassHelper.ReadStronglyTypedObject<JMEvent>, typeof(JMEvent[])))
					.ConvertAll(x => ParseEvent(x)).ToArray();
			}

			// A missing "events" array gives an empty array, not null.
			return new UPEvent[0];
		}

		/// <summary>
		/// Works like DeserializeFromJSON but takes an object that has already been parsed.
		/// </summary>
		public static UPEvent[] DeserializeFromObject(JObject json)
		{			
			JArray jEvents = JsonClassHelper.GetJToken<JArray>(json, "events");
			if (jEvents != null)
			{
				return new List<JMEvent>((JMEvent[])JsonClassHelper.ReadArray<JMEvent>(jEvents, JsonClassHelper.ReadStronglyTypedObject<JMEvent>, typeof(JMEvent[])))
					.ConvertAll(x => ParseEvent(x)).ToArray();
			}
			
			return new UPEvent[0];
		}


		const int _customEventTypeOffset = 1024;
		public string Serialize2JSON()
		{		
			// Encodes the raw record, so values set through Type or ID are included in the output.
			return MiniJSON.JsonEncode(HashtableHelper.ConvertObject(EventRaw));
		}


		public bool IsCustomEvent()
		{
			// Compares the enum values numerically: ChatMessageEvent (1025) is custom, while 1024
			// itself and every predefined type are not.
			return Type > (EventType)_customEventTypeOffset;
		}


		public override string ToString()
		{
			return Type + "/" + ID;
		}
	};
}
