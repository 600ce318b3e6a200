/*
 * Wraps a raw JMFriendRequest behind read-only properties; request_time is stored as a string in
 * the raw object and exposed as a DateTime through a UPCachedDateTime built in the protected
 * constructor.
 */
using System;
using UnityEngine;

using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile {

	/// <summary>
	/// Represents a FriendRequest of the user.
	/// </summary>
	public class UPFriendRequest {
		private UPCachedDateTime m_cachedRequestTime;
		
		protected UPFriendRequest() {
			// Both public constructors chain here first, and the lambdas go through the
			// FriendRequestRaw property, so they see the raw object set afterwards.
			m_cachedRequestTime = new UPCachedDateTime(() => FriendRequestRaw.request_time, x => FriendRequestRaw.request_time = x, "FriendRequestRaw.request_time", DateTime.MinValue);
		}

		public UPFriendRequest(JMFriendRequest friendRaw) : this() {
			FriendRequestRaw = friendRaw;
		}

		public UPFriendRequest(string userId, string name, string request_id, DateTime now) : this() {
			// The time is written with UPConstants.ISODateFormatter and the invariant culture, so
			// the stored string does not vary with the device locale.
			FriendRequestRaw = new JMFriendRequest(userId, name, now.ToString(UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture), request_id);
		}


		public JMFriendRequest FriendRequestRaw { get; private set; }

		public string FacebookID {
			get { return FriendRequestRaw.userId.Replace(Catalog.CatalogManager.Shared.ConstantsManager.GetStringConstant("const.fb_prefix"), string.Empty); }
		}

		public string UserId {
			get { return FriendRequestRaw.userId; }
		}

		public string Name {
			get { return FriendRequestRaw.name; }
		}

		public DateTime RequestTime {
			get { return m_cachedRequestTime.Value; }
		}

		public string RequestId {
			get { return FriendRequestRaw.request_id; }
		}
	}
}
