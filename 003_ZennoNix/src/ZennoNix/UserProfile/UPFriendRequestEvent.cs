using System;
using IxleNor;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.Catalog;


namespace ZennoNix.UserProfile
{
	/// <summary>
	/// Friend request event.
	/// </summary>
	public class UPFriendRequestEvent : UPEvent
	{
		public UPFriendRequestEvent(JMEvent eventRaw) :
			base(eventRaw)
		{
			UserID = eventRaw.@params.user_id;
			UserName = eventRaw.@params.user_name;
		}


		/// <summary>
		/// Builds an event locally, with no ID, in the same raw form a server event would have.
		/// </summary>
		public static UPFriendRequestEvent Create(string userID, string userName)
		{
			JMEvent ev = new JMEvent () {
				type = (int) EventType.FriendRequestEvent,
				@params = new JMEventParams () {
					user_id = userID,
					user_name = userName
					}
			};

			return new UPFriendRequestEvent (ev);
		}


		/// <summary>
		/// Gets the facebook ID.
		/// </summary>
		/// <value>The facebook ID.</value>
		public string FacebookID
		{
			get
			{
				// Every occurrence of the configured prefix is stripped from UserID, not just a
				// leading one.
				var fbPrefix = CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix");
				return UserID.Replace(fbPrefix, string.Empty);
			}
		}


		/// <summary>
		/// User people whom you add friend User ID.
		/// </summary>
		/// <value>People whom you add UserID.</value>
		public string UserID { get; private set;}


		/// <summary>
		/// People whom you add user name.
		/// </summary>
		/// <value>The name of the people whom add UserName.</value>
		public string UserName { get; private set; }


		public override string ToString()
		{
			return base.ToString() + "/" + UserID + "/" + UserName;
		}
	};
}
