using System;
using IxleNor;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.Catalog;


namespace ZennoNix.UserProfile
{
	/// <summary>
	/// Friend response event.
	/// </summary>
	public class UPFriendResponseEvent : UPEvent
	{
		public UPFriendResponseEvent(JMEvent eventRaw)
			: base(eventRaw)
		{
			UserID = eventRaw.@params.user_id;
			UserName = eventRaw.@params.user_name;
			// The cast throws when accepted is null; ParseEvent rejects that case before this
			// constructor runs.
			Accepted = (bool) eventRaw.@params.accepted;
		}


		/// <summary>
		/// Builds a response event locally, with no ID, in the same raw form a server event would
		/// have.
		/// </summary>
		public static UPFriendResponseEvent Create(string userID, string userName, bool isAccepted)
		{
			JMEvent ev = new JMEvent () {
				type = (int) EventType.FriendResponseEvent,
				@params = new JMEventParams () {
					user_id = userID,
					user_name = userName,
					accepted = isAccepted
				}
			};
			
			return new UPFriendResponseEvent (ev);
		}


		/// <summary>
		/// Gets the facebook ID.
		/// </summary>
		/// <value>The facebook ID.</value>
		public string FacebookID
		{
			get
			{
				// Every occurrence of the configured prefix is removed from UserID.
				var fbPrefix = CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix");
				return UserID.Replace(fbPrefix, string.Empty);
			}
		}


		/// <summary>
		/// User asking for adding as unique user id.
		/// </summary>
		/// <value>Unique user id.</value>
		public string UserID { get; private set;}


		/// <summary>
		/// User Name.
		/// </summary>
		/// <value>User name.</value>
		public string UserName { get; private set; }


		/// <summary>
		/// User decision.
		/// </summary>
		/// <value>User decision to add or not add.</value>
		public bool Accepted { get; private set; }


		public override string ToString()
		{
			return base.ToString() + "/" + UserID + "/" + UserName + "/" + Accepted;
		}
	};
}
